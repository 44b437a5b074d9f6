// Stand-in for the Segment analytics.js browser library (window.analytics), which cannot be
// loaded here. It sends nothing anywhere: each call is kept in window.analytics.calls and written
// to the browser console, so the events the client reports can be seen.
(function () {
    var calls = [];
    var anonymousId = 'anon-' + Math.random().toString(36).slice(2);
    var userId = null;

    function record(method, args) {
        var call = { method: method, args: Array.prototype.slice.call(args), at: new Date().toISOString() };
        calls.push(call);
        console.debug('[analytics stand-in]', method, call.args);
        var callback = call.args.filter(function (a) { return typeof a === 'function'; })[0];
        if (callback) setTimeout(callback, 0);
    }

    window.analytics = {
        initialized: true,
        calls: calls,
        load: function () { record('load', arguments); },
        ready: function (callback) { if (typeof callback === 'function') setTimeout(callback, 0); },
        track: function () { record('track', arguments); },
        page: function () { record('page', arguments); },
        identify: function (id) { if (typeof id === 'string') userId = id; record('identify', arguments); },
        alias: function () { record('alias', arguments); },
        group: function () { record('group', arguments); },
        reset: function () { userId = null; record('reset', arguments); },
        user: function () {
            return { id: function () { return userId; }, anonymousId: function () { return anonymousId; } };
        }
    };
})();
