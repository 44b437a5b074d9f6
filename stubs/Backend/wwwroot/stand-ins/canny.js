// Stand-in for the Canny feedback SDK (window.Canny), which cannot be loaded here. It sends
// nothing anywhere: each call is kept in window.Canny.calls and written to the browser console;
// callbacks passed to it are called as the SDK does once it is done.
(function () {
    var Canny = function () {
        var args = Array.prototype.slice.call(arguments);
        Canny.calls.push({ args: args, at: new Date().toISOString() });
        console.debug('[Canny stand-in]', args);
        var callback = args.filter(function (a) { return typeof a === 'function'; })[0];
        if (callback) setTimeout(callback, 0);
    };
    Canny.calls = [];
    window.Canny = Canny;
})();
