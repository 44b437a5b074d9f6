// Stand-in for the Reddit conversion pixel (window.rdt), which cannot be loaded here. It sends
// nothing anywhere: each call is kept in window.rdt.calls and written to the browser console.
(function () {
    var rdt = function () {
        var call = { args: Array.prototype.slice.call(arguments), at: new Date().toISOString() };
        rdt.calls.push(call);
        console.debug('[rdt stand-in]', call.args);
    };
    rdt.calls = [];
    window.rdt = rdt;
})();
