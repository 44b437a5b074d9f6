// Stand-in for Stripe.js (window.Stripe), which cannot be loaded here. It draws a plain card
// field where a payment element is mounted and reports its changes like Stripe's elements do, but
// it never confirms a payment: every confirmation answers with a card error, so nothing is paid.
(function () {
    var declined = {
        type: 'card_error',
        code: 'card_declined',
        message: 'Payments cannot be completed in this environment.'
    };

    function createElement(type) {
        var handlers = {};
        var container = null;
        var input = null;

        function emit(event, payload) {
            (handlers[event] || []).forEach(function (handler) { handler(payload); });
        }

        return {
            mount: function (target) {
                container = typeof target === 'string' ? document.querySelector(target) : target;
                if (!container) throw new Error('Stripe stand-in: mount target not found: ' + target);
                input = document.createElement('input');
                input.type = 'text';
                input.placeholder = 'Card number (stand-in: payments are not processed)';
                input.autocomplete = 'off';
                input.style.width = '100%';
                input.addEventListener('input', function () {
                    var digits = input.value.replace(/\D/g, '');
                    emit('change', {
                        elementType: type,
                        empty: input.value.length === 0,
                        complete: digits.length >= 12,
                        error: undefined,
                        value: { type: 'card' }
                    });
                });
                input.addEventListener('focus', function () { emit('focus', { elementType: type }); });
                input.addEventListener('blur', function () { emit('blur', { elementType: type }); });
                container.appendChild(input);
                setTimeout(function () { emit('ready', { elementType: type }); }, 0);
            },
            on: function (event, handler) { (handlers[event] = handlers[event] || []).push(handler); return this; },
            off: function (event, handler) {
                handlers[event] = (handlers[event] || []).filter(function (h) { return h !== handler; });
                return this;
            },
            update: function () { },
            focus: function () { if (input) input.focus(); },
            blur: function () { if (input) input.blur(); },
            clear: function () { if (input) input.value = ''; },
            unmount: function () { if (container && input) container.removeChild(input); input = null; },
            destroy: function () { this.unmount(); handlers = {}; }
        };
    }

    function refused() {
        return Promise.resolve({ error: declined });
    }

    window.Stripe = function (publishableKey) {
        console.debug('[Stripe stand-in] created for key', publishableKey);
        return {
            elements: function () {
                var created = {};
                return {
                    create: function (type) { return (created[type] = createElement(type)); },
                    getElement: function (type) { return created[type] || null; },
                    submit: function () { return Promise.resolve({}); },
                    update: function () { },
                    fetchUpdates: function () { return Promise.resolve({}); }
                };
            },
            confirmPayment: refused,
            confirmCardPayment: refused,
            confirmSetup: refused,
            confirmCardSetup: refused,
            createPaymentMethod: refused,
            handleCardAction: refused,
            retrievePaymentIntent: function () {
                return Promise.resolve({ paymentIntent: { status: 'requires_payment_method' } });
            }
        };
    };
})();
