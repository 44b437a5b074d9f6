// Stand-in for the Microsoft Clarity tag (window.clarity), which cannot be loaded here. It records
// nothing beyond window.clarity.calls and the browser console.
(function () {
    var clarity = function () {
        var args = Array.prototype.slice.call(arguments);
        clarity.calls.push({ args: args, at: new Date().toISOString() });
        console.debug('[clarity stand-in]', args);
    };
    clarity.calls = [];
    window.clarity = clarity;
})();
