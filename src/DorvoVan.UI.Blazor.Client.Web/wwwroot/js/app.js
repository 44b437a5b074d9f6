// The client's own page glue: the functions the C# code calls by name through IJSRuntime.
// Third-party scripts (analytics, reddit, canny, stripe, clarity, ethereum) are loaded by index.html.
(function () {
    "use strict";

    // ---- Browser and page helpers ---------------------------------------------------------------

    // BrowserCompatabilityChecker: false shows the "outdated browser" warning in the top bar.
    window.isValidBrowser = function () {
        var ua = navigator.userAgent || "";
        if (/MSIE |Trident\//.test(ua)) return false;
        return typeof window.fetch === "function"
            && typeof window.IntersectionObserver === "function"
            && typeof window.ResizeObserver === "function"
            && typeof window.WebAssembly === "object";
    };

    // ErrorEventProcessor (called synchronously).
    window.getUserAgentString = function () {
        return navigator.userAgent || "";
    };

    // QueryParamsAuthorization: drops the query string without reloading or adding a history entry.
    window.clearQueryParams = function () {
        var url = new URL(window.location.href);
        url.search = "";
        window.history.replaceState(window.history.state, "", url.toString());
    };

    // SegmentIntegration asks this before every call so nothing is sent before the script is loaded.
    window.getAnalyticsInitialized = function () {
        return !!(window.analytics && window.analytics.initialized);
    };

    // IdentityTracker: credits the referring affiliate with the new customer's sign-up.
    window.creditAffiliateSignUp = function (email, customerId) {
        if (window.analytics && typeof window.analytics.track === "function") {
            window.analytics.track("Affiliate Sign Up", { email: email, customerId: customerId });
        }
    };

    // PortfolioPage: loads the session-recording script once.
    window.DorvoVanClarityIntegration = {
        loadClarityScript: function () {
            if (typeof window.clarity === "function") return Promise.resolve();
            return new Promise(function (resolve, reject) {
                var script = document.createElement("script");
                script.src = "stand-ins/clarity.js";
                script.async = true;
                script.onload = function () { resolve(); };
                script.onerror = function () { reject(new Error("Clarity script failed to load")); };
                document.head.appendChild(script);
            });
        }
    };

    // ---- Element helpers (transaction notes) ------------------------------------------------------

    window.elementRef = window.elementRef || {};

    window.elementRef.scrollToBottom = function (element) {
        if (!element) return;
        element.scrollTop = element.scrollHeight;
    };

    // Grows the note textarea with its text: reports the rows the text needs to the component's
    // [JSInvokable] UpdateRow, which caps them.
    window.elementRef.adjustRowCount = function (element, dotNetRef, currentRows) {
        if (!element || !dotNetRef) return;
        var style = window.getComputedStyle(element);
        var lineHeight = parseFloat(style.lineHeight) || parseFloat(style.fontSize) * 1.5 || 20;
        var padding = (parseFloat(style.paddingTop) || 0) + (parseFloat(style.paddingBottom) || 0);
        var previousRows = element.rows;
        element.rows = 1;
        var rows = Math.max(1, Math.round((element.scrollHeight - padding) / lineHeight));
        element.rows = previousRows;
        if (rows !== currentRows) {
            return dotNetRef.invokeMethodAsync("UpdateRow", rows);
        }
    };

    // ---- Silent login -----------------------------------------------------------------------------

    // After the e-mail is verified the session is renewed in a hidden frame, so the claims read from
    // bff/user are fresh. The frame loads the app at "/?silentLogin=true"; there SilentLoginComponent
    // calls SilentLogin.notifyParent, and the parent calls SilentLoginService.SilentLoginSuccess.
    // Without a session the BFF sends the frame there with "&error=login_required"; the parent then
    // fetches no claims and SilentLoginSuccess stops.
    var silentLoginFrameId = "silent-login-frame";
    var silentLoginMessage = "silent-login-success";

    window.SilentLogin = {
        initializeSilentLogin: function (dotNetRef) {
            var existing = document.getElementById(silentLoginFrameId);
            if (existing) existing.remove();

            var frame = document.createElement("iframe");
            frame.id = silentLoginFrameId;
            frame.style.display = "none";

            var onMessage = function (event) {
                if (event.origin !== window.location.origin || event.data !== silentLoginMessage) return;
                window.removeEventListener("message", onMessage);
                frame.remove();
                dotNetRef.invokeMethodAsync("SilentLoginSuccess");
            };
            window.addEventListener("message", onMessage);

            var returnUrl = encodeURIComponent("/?silentLogin=true");
            frame.src = document.baseURI.replace(/\/?$/, "/") + "bff/login?prompt=none&returnUrl=" + returnUrl;
            document.body.appendChild(frame);
        },

        isSilentLoginFrame: function () {
            return window.parent !== window
                && new URLSearchParams(window.location.search).get("silentLogin") === "true";
        },

        notifyParent: function () {
            if (window.parent !== window) {
                window.parent.postMessage(silentLoginMessage, window.location.origin);
            }
        }
    };

    // ---- Checkout (Stripe.js card element) ------------------------------------------------------

    var checkout = null;

    window.Checkout = {
        initialize: function (publicKey, cardElementId, dotNetRef, changeMethod, focusMethod, blurMethod,
                              successMethod, failedMethod, paymentIntentId, paymentIntentSecret, returnUrl) {
            window.Checkout.dispose();

            var stripe = window.Stripe(publicKey);
            var elements = stripe.elements();
            var card = elements.create("card");
            card.mount("#" + cardElementId);

            card.on("change", function (event) {
                dotNetRef.invokeMethodAsync(changeMethod, {
                    error: event.error || null,
                    complete: !!event.complete,
                    brand: event.brand || null,
                    elementType: event.elementType || "card",
                    empty: !!event.empty,
                    value: event.value || null
                });
            });
            card.on("focus", function () { dotNetRef.invokeMethodAsync(focusMethod, { type: "focus" }); });
            card.on("blur", function () { dotNetRef.invokeMethodAsync(blurMethod, {}); });

            checkout = {
                stripe: stripe,
                card: card,
                dotNetRef: dotNetRef,
                successMethod: successMethod,
                failedMethod: failedMethod,
                paymentIntentId: paymentIntentId,
                paymentIntentSecret: paymentIntentSecret,
                returnUrl: returnUrl
            };
        },

        confirmPurchase: async function () {
            if (!checkout) throw new Error("Checkout is not initialized");
            var current = checkout;
            var result = await current.stripe.confirmCardPayment(current.paymentIntentSecret, {
                payment_method: { card: current.card },
                return_url: current.returnUrl
            });
            if (result && result.error) {
                await current.dotNetRef.invokeMethodAsync(current.failedMethod, result.error.message || null);
            } else if (result && result.paymentIntent && result.paymentIntent.status === "succeeded") {
                await current.dotNetRef.invokeMethodAsync(current.successMethod);
            } else {
                await current.dotNetRef.invokeMethodAsync(current.failedMethod, null);
            }
        },

        dispose: function () {
            if (!checkout) return;
            try { checkout.card.destroy(); } catch (e) { /* already gone with the page */ }
            checkout = null;
        }
    };

    // ---- Charts (chart.js) ----------------------------------------------------------------------

    // One entry per chart id: the Chart instance (created by setup, when the canvas exists), the .NET
    // callbacks (registerDotNetInstance) and the last options (updateChartOptions). The two charts of
    // the app pass their arguments with different names; both forms are read.
    var charts = {};

    function entry(id) {
        if (!charts[id]) charts[id] = { chart: null, dotNet: null, options: null, settings: null };
        return charts[id];
    }

    function formatValue(item, value, decimals) {
        if (item.dotNet && item.dotNet.ref && item.dotNet.format) {
            try { return item.dotNet.ref.invokeMethod(item.dotNet.format, value, decimals); } catch (e) { /* fall back */ }
        }
        return value == null ? "" : Number(value).toFixed(decimals);
    }

    function formatDate(ms, unit) {
        var date = new Date(ms);
        switch (unit) {
            case "hour": return date.toLocaleTimeString(undefined, { hour: "numeric", minute: "2-digit" });
            case "day":
            case "week": return date.toLocaleDateString(undefined, { month: "short", day: "numeric" });
            case "month": return date.toLocaleDateString(undefined, { month: "short", year: "2-digit" });
            default: return date.toLocaleDateString(undefined, { year: "numeric" });
        }
    }

    function sendLegend(item, index, realtime) {
        if (!item.dotNet || !item.dotNet.ref || !item.dotNet.legend || !item.chart) return;
        item.chart.data.datasets.forEach(function (dataset) {
            var points = dataset.data || [];
            if (points.length === 0) {
                item.dotNet.ref.invokeMethodAsync(item.dotNet.legend, dataset.id, null, null, realtime);
                return;
            }
            var first = points[0].y;
            var current = index == null ? points[points.length - 1].y : (points[Math.min(index, points.length - 1)] || {}).y;
            var change = first ? ((current - first) / Math.abs(first)) * 100 : null;
            item.dotNet.ref.invokeMethodAsync(item.dotNet.legend, dataset.id, current, change, realtime);
        });
    }

    var crosshairPlugin = {
        id: "dorvovanCrosshair",
        afterDatasetsDraw: function (chart) {
            var active = chart.tooltip && chart.tooltip.getActiveElements ? chart.tooltip.getActiveElements() : [];
            var settings = chart.$dorvovanSettings;
            if (!active.length || !settings) return;
            var x = active[0].element.x;
            var ctx = chart.ctx;
            ctx.save();
            ctx.beginPath();
            ctx.setLineDash(settings.crosshairPattern || []);
            ctx.strokeStyle = settings.crosshairColor || "#9ca3af";
            ctx.lineWidth = 1;
            ctx.moveTo(x, chart.chartArea.top);
            ctx.lineTo(x, chart.chartArea.bottom);
            ctx.stroke();
            ctx.restore();
        }
    };

    function applyOptions(item) {
        if (!item.chart || !item.options) return;
        var o = item.options;
        var labels = o.labels || [];
        var data = o.data || o.dataset || {};
        var unit = o.unit || o.timeUnit || (item.settings && item.settings.timeUnit) || "month";

        item.chart.data.datasets = (data.datasets || []).map(function (dataset, i) {
            // Values the .NET side leaves null (no line dash, no fill) are left to chart.js's defaults.
            var copy = {};
            Object.keys(dataset).forEach(function (key) { if (dataset[key] != null) copy[key] = dataset[key]; });
            copy.label = labels[i] || dataset.label || dataset.id;
            copy.data = (dataset.data || []).map(function (p) { return { x: p.x, y: p.y }; });
            copy.pointRadius = 0;
            copy.pointHoverRadius = 3;
            if (copy.interpolate === false) copy.stepped = true;
            // "gradient" fills below the line with its colour fading out, so the lines behind it show.
            if (copy.backgroundColor === "gradient") copy.backgroundColor = function (context) {
                var area = context.chart.chartArea;
                if (!area) return "transparent";
                var gradient = context.chart.ctx.createLinearGradient(0, area.top, 0, area.bottom);
                gradient.addColorStop(0, copy.borderColor + "40");
                gradient.addColorStop(1, copy.borderColor + "00");
                return gradient;
            };
            return copy;
        });

        var xScale = item.chart.options.scales.x;
        xScale.min = o.minX == null ? undefined : o.minX;
        xScale.max = o.maxX == null ? undefined : o.maxX;
        xScale.ticks.callback = function (value) { return formatDate(value, unit); };
        item.chart.$dorvovanUnit = unit;
        item.chart.update();
        sendLegend(item, null, false);
    }

    window.ChartJsInterop = Object.assign(window.ChartJsInterop || {}, {
        setup: function (settings) {
            var id = settings.id;
            var canvas = document.getElementById(id);
            if (!canvas || typeof window.Chart !== "function") return;
            var item = entry(id);
            if (item.chart) item.chart.destroy();
            item.settings = settings;

            var chart = new window.Chart(canvas, {
                type: "line",
                data: { datasets: [] },
                plugins: [crosshairPlugin],
                options: {
                    responsive: true,
                    maintainAspectRatio: false,
                    animation: false,
                    parsing: false,
                    interaction: { mode: "index", intersect: false },
                    plugins: {
                        legend: { display: false },
                        tooltip: {
                            callbacks: {
                                title: function (items) {
                                    return items.length ? formatDate(items[0].parsed.x, chart.$dorvovanUnit) : "";
                                },
                                label: function (context) {
                                    return (context.dataset.label ? context.dataset.label + ": " : "")
                                        + formatValue(item, context.parsed.y, 2);
                                }
                            }
                        }
                    },
                    onHover: function (event, elements) {
                        sendLegend(item, elements.length ? elements[0].index : null, elements.length > 0);
                    },
                    scales: {
                        x: {
                            type: "linear",
                            display: settings.displayScales !== false,
                            grid: { display: false },
                            ticks: { maxTicksLimit: 6 }
                        },
                        y: {
                            display: settings.displayScales !== false,
                            ticks: {
                                maxTicksLimit: 6,
                                callback: function (value) { return formatValue(item, value, 0); }
                            }
                        }
                    }
                }
            });
            chart.$dorvovanSettings = settings;
            chart.$dorvovanUnit = settings.timeUnit;
            canvas.addEventListener("mouseleave", function () { sendLegend(item, null, false); });
            item.chart = chart;
            applyOptions(item);
        },

        registerDotNetInstance: function (args) {
            var item = entry(args.chartId);
            item.dotNet = {
                ref: args.root || args.dotNetObjRef,
                legend: args.legendUpdateCallback || args.updateLegendValuesMethod,
                format: args.formatCurrencyCallback || args.getFormattedCurrencyMethod
            };
        },

        updateChartOptions: function (args) {
            var item = entry(args.chartId);
            item.options = args;
            applyOptions(item);
        },

        cleanup: function (args) {
            var id = typeof args === "string" ? args : args && args.chartId;
            var item = charts[id];
            if (!item) return;
            if (item.chart) item.chart.destroy();
            delete charts[id];
        }
    });
})();
