// Stand-in for the MetaMask browser wallet (an EIP-1193 provider at window.ethereum), which
// cannot be installed here. It holds one made-up account address, kept in this browser's local
// storage; it cannot sign, so signing requests answer with the EIP-1193 "unsupported method" error.
(function () {
    var storageKey = 'metamask-stand-in-account';
    var handlers = {};

    function account() {
        var address = localStorage.getItem(storageKey);
        if (!address) {
            var bytes = new Uint8Array(20);
            crypto.getRandomValues(bytes);
            address = '0x' + Array.prototype.map.call(bytes, function (b) { return ('0' + b.toString(16)).slice(-2); }).join('');
            localStorage.setItem(storageKey, address);
        }
        return address;
    }

    function providerError(code, message) {
        var error = new Error(message);
        error.code = code;
        return error;
    }

    window.ethereum = {
        isMetaMask: true,
        chainId: '0x1',
        isConnected: function () { return true; },
        request: function (args) {
            var method = args && args.method;
            switch (method) {
                case 'eth_requestAccounts':
                case 'eth_accounts':
                    var accounts = [account()];
                    (handlers.accountsChanged || []).forEach(function (h) { h(accounts); });
                    return Promise.resolve(accounts);
                case 'eth_chainId':
                    return Promise.resolve('0x1');
                case 'net_version':
                    return Promise.resolve('1');
                default:
                    return Promise.reject(providerError(4200, 'The stand-in wallet does not support ' + method + '.'));
            }
        },
        on: function (event, handler) { (handlers[event] = handlers[event] || []).push(handler); return this; },
        removeListener: function (event, handler) {
            handlers[event] = (handlers[event] || []).filter(function (h) { return h !== handler; });
            return this;
        }
    };
})();
