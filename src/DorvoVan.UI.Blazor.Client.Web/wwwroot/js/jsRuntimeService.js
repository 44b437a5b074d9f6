// Browser helpers behind DorvoVan.UI.Common.Services.JSRuntime.JSRuntimeService: each function
// here is called as "jsRuntimeService.<name>" by the method of the same name.
(function () {
    "use strict";

    // Popup windows opened by openWindow, by name, so closeWindow can close them.
    const openWindows = {};

    // Order of the members of DorvoVan.UI.Blazor.Components.Enums.SwipeDirection; the number is
    // what reaches the .NET handler.
    const SwipeDirection = { Left: 0, Right: 1, Down: 2, Up: 3 };

    function intercom() {
        return typeof window.Intercom === "function" ? window.Intercom : null;
    }

    window.jsRuntimeService = {
        copyToClipboard: function (text) {
            return navigator.clipboard.writeText(text);
        },

        // Whole CSS pixels, relative to the viewport.
        getBoundingClientRect: function (element) {
            if (!element || typeof element.getBoundingClientRect !== "function") return null;
            const rect = element.getBoundingClientRect();
            return {
                x: Math.round(rect.x),
                y: Math.round(rect.y),
                width: Math.round(rect.width),
                height: Math.round(rect.height),
                top: Math.round(rect.top),
                right: Math.round(rect.right),
                bottom: Math.round(rect.bottom),
                left: Math.round(rect.left)
            };
        },

        scrollIntoView: function (elementId, smooth) {
            const element = document.getElementById(elementId);
            if (element) {
                element.scrollIntoView({ behavior: smooth ? "smooth" : "auto", block: "start" });
            }
        },

        scrollToTop: function (element) {
            if (element) {
                element.scrollTo({ top: 0, behavior: "smooth" });
            }
        },

        scrollToTopById: function (elementId) {
            window.jsRuntimeService.scrollToTop(document.getElementById(elementId));
        },

        // The stream comes from a DotNetStreamReference; the file is saved through a temporary link.
        downloadFileFromStream: async function (fileName, streamReference) {
            const buffer = await streamReference.arrayBuffer();
            const url = URL.createObjectURL(new Blob([buffer]));
            const anchor = document.createElement("a");
            anchor.href = url;
            anchor.download = fileName || "";
            document.body.appendChild(anchor);
            anchor.click();
            anchor.remove();
            URL.revokeObjectURL(url);
        },

        getUserTimeZone: function () {
            return Intl.DateTimeFormat().resolvedOptions().timeZone || null;
        },

        // The Intercom messenger is a third-party script; without it these do nothing.
        setIntercomVisibility: function (visible) {
            const messenger = intercom();
            if (messenger) messenger("update", { hide_default_launcher: !visible });
        },

        setIntercomSpace: function (space) {
            const messenger = intercom();
            if (messenger) messenger("showSpace", space);
        },

        addSwipeEventListener: function (element, dotNetRef, methodName, threshold) {
            if (!element) return;
            const minDistance = threshold || 50;
            let start = null;

            element.addEventListener("touchstart", function (e) {
                const touch = e.changedTouches[0];
                start = { x: touch.clientX, y: touch.clientY };
            }, { passive: true });

            element.addEventListener("touchend", function (e) {
                if (!start) return;
                const touch = e.changedTouches[0];
                const dx = touch.clientX - start.x;
                const dy = touch.clientY - start.y;
                start = null;
                if (Math.max(Math.abs(dx), Math.abs(dy)) < minDistance) return;

                const direction = Math.abs(dx) > Math.abs(dy)
                    ? (dx < 0 ? SwipeDirection.Left : SwipeDirection.Right)
                    : (dy > 0 ? SwipeDirection.Down : SwipeDirection.Up);
                dotNetRef.invokeMethodAsync(methodName, direction);
            }, { passive: true });
        },

        addPopStateEventListener: function (dotNetRef, methodName) {
            window.addEventListener("popstate", function () {
                dotNetRef.invokeMethodAsync(methodName, dotNetRef);
            });
        },

        openLink: function (url, target) {
            window.open(url, target || "_self");
        },

        // True when the popup opened (a blocked popup gives null).
        openWindow: function (name, url) {
            const width = 500;
            const height = 650;
            const left = Math.max(0, window.screenX + (window.outerWidth - width) / 2);
            const top = Math.max(0, window.screenY + (window.outerHeight - height) / 2);
            const popup = window.open(url, name, `popup,width=${width},height=${height},left=${left},top=${top}`);
            if (!popup) return false;
            openWindows[name] = popup;
            return true;
        },

        closeWindow: function (name) {
            const popup = openWindows[name];
            if (popup && !popup.closed) popup.close();
            delete openWindows[name];
        },

        canShareOnSocialMedia: function (title, text, url) {
            if (typeof navigator.share !== "function") return false;
            return typeof navigator.canShare !== "function" || navigator.canShare({ title, text, url });
        },

        // False when the share sheet was dismissed or failed.
        shareOnSocialMedia: async function (title, text, url) {
            try {
                await navigator.share({ title, text, url });
                return true;
            } catch (e) {
                return false;
            }
        },

        // Asks the browser wallet (window.ethereum) for its first account; the answer is JSON text
        // with the address or the error.
        getWalletAddress: async function (walletId) {
            if (!window.ethereum) {
                return JSON.stringify({ address: null, error: `No ${walletId || "browser"} wallet was found in this browser.` });
            }
            try {
                const accounts = await window.ethereum.request({ method: "eth_requestAccounts" });
                if (!accounts || accounts.length === 0) {
                    return JSON.stringify({ address: null, error: "The wallet shared no account." });
                }
                return JSON.stringify({ address: accounts[0], error: null });
            } catch (e) {
                return JSON.stringify({ address: null, error: (e && e.message) || "The wallet refused the connection." });
            }
        }
    };
})();
