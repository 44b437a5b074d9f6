// Browser glue for the 004 component library (DorvoVan.UI.Blazor.Components): the global functions
// its components and services call through IJSRuntime.
(function () {
    "use strict";

    // --- elementRef: helpers on DOM elements (other scripts may add their own members) ---------
    window.elementRef = window.elementRef || {};

    // ScrollingCalendar: brings the month block matching the selector into view.
    window.elementRef.scrollToElementBySelector = function (selector) {
        const element = document.querySelector(selector);
        if (element) {
            element.scrollIntoView({ block: "center" });
        }
    };

    // --- focusTrap: FocusTrap moves focus to the first or last focusable element inside it -------
    const focusableSelector = "a[href], button:not([disabled]), input:not([disabled]):not([type=hidden]), " +
        "select:not([disabled]), textarea:not([disabled]), [tabindex]:not([tabindex='-1'])";

    function focusables(root) {
        return Array.from(root.querySelectorAll(focusableSelector))
            .filter(el => !el.hasAttribute("data-focus-trap-sentinel") && el.offsetParent !== null);
    }

    window.focusTrap = {
        focusFirst: function (root) {
            const items = root ? focusables(root) : [];
            (items[0] || root)?.focus();
        },
        focusLast: function (root) {
            const items = root ? focusables(root) : [];
            (items[items.length - 1] || root)?.focus();
        }
    };

    // --- windowMeasurements: WindowService -----------------------------------------------------
    function measureWindow() {
        return { width: window.innerWidth, height: window.innerHeight };
    }

    window.windowMeasurements = {
        measure: measureWindow,
        // Reports every resize (at most once per animation frame) and returns the current size.
        addResizeListener: function (dotNetRef, methodName) {
            let pending = false;
            window.addEventListener("resize", function () {
                if (pending) return;
                pending = true;
                window.requestAnimationFrame(function () {
                    pending = false;
                    dotNetRef.invokeMethodAsync(methodName, measureWindow());
                });
            });
            return measureWindow();
        }
    };

    // --- PageHideService -----------------------------------------------------------------------
    window.addPageHideEventListener = function (dotNetRef, methodName) {
        window.addEventListener("pagehide", function (event) {
            dotNetRef.invokeMethodAsync(methodName, event.persisted === true);
        });
    };

    // --- intersectionObserverManager: IntersectionObserver component ---------------------------
    // Calls methodName whenever the observed element enters its root (widened by rootMargin).
    window.intersectionObserverManager = {
        createObserver: function (dotNetRef, root, rootMargin, thresholds, element, methodName) {
            const observer = new IntersectionObserver(function (entries) {
                if (entries.some(entry => entry.isIntersecting)) {
                    dotNetRef.invokeMethodAsync(methodName);
                }
            }, { root: root || null, rootMargin: rootMargin || "0px", threshold: thresholds || [0] });
            observer.observe(element);
            return {
                dispose: function () {
                    observer.disconnect();
                }
            };
        }
    };

    // --- initializeTransactionsList: VirtualScroll ---------------------------------------------
    // The list (container) sits in a scroll box: its nearest scrolling ancestor, or the page. Inside
    // the list, ".top-spacer" and ".bottom-spacer" stand for the pages that are not rendered.
    // On scroll the component is told, with the measurements it expects, that
    //   the bottom spacer is in view -> HandleNextPage (offset: spacer top below the box top),
    //   else the top spacer is in view -> HandlePreviousPage (offset: box bottom below spacer bottom),
    //   else -> HandleRowVisibilityChange.
    function findScrollBox(element) {
        for (let el = element.parentElement; el; el = el.parentElement) {
            const overflowY = getComputedStyle(el).overflowY;
            if (overflowY === "auto" || overflowY === "scroll" || overflowY === "overlay") {
                return el;
            }
        }
        return document.scrollingElement || document.documentElement;
    }

    window.initializeTransactionsList = function (dotNetRef, container, bufferPx, throttle) {
        const scrollBox = findScrollBox(container);
        const isPage = scrollBox === document.scrollingElement || scrollBox === document.documentElement;
        const scrollTarget = isPage ? window : scrollBox;

        function boxRect() {
            if (isPage) {
                return { top: 0, bottom: window.innerHeight, height: window.innerHeight };
            }
            const rect = scrollBox.getBoundingClientRect();
            return { top: rect.top, bottom: rect.bottom, height: scrollBox.clientHeight };
        }

        const round = Math.round;

        function measure() {
            const box = boxRect();
            const list = container.getBoundingClientRect();
            const topSpacer = container.querySelector(":scope > .top-spacer");
            const bottomSpacer = container.querySelector(":scope > .bottom-spacer");
            const topRect = topSpacer ? topSpacer.getBoundingClientRect() : { top: list.top, bottom: list.top, height: 0 };
            const bottomRect = bottomSpacer ? bottomSpacer.getBoundingClientRect() : { top: list.bottom, bottom: list.bottom, height: 0 };

            // Rendered rows lie between the two spacers.
            const rowsTop = topRect.bottom;
            const rowsBottom = bottomRect.top;
            const visibleRowsTop = Math.max(rowsTop, box.top);
            const visibleRowsBottom = Math.min(rowsBottom, box.bottom);

            return {
                scrollBoxHeight: round(box.height),
                scrollBoxScrollHeight: round(scrollBox.scrollHeight),
                scrollBoxHeaderFooterHeight: round(Math.max(0, scrollBox.scrollHeight - list.height)),
                listWrapperTopOffset: round(list.top - box.top),
                bottomSpacerOffset: round(bottomRect.top - box.top),
                bottomSpacerHeight: round(bottomRect.height),
                topSpacerOffset: round(box.bottom - topRect.bottom),
                topSpacerHeight: round(topRect.height),
                visibleHeaderHeight: round(Math.max(0, Math.min(list.top, box.bottom) - box.top)),
                visibleFooterHeight: round(Math.max(0, box.bottom - Math.max(list.bottom, box.top))),
                topHiddenRowsHeight: round(box.top - rowsTop),
                bottomHiddenRowsHeight: round(rowsBottom - box.bottom),
                visibleRowsHeight: round(Math.max(0, visibleRowsBottom - visibleRowsTop)),
                scrollTop: round(isPage ? window.scrollY : scrollBox.scrollTop),
                // Internal: spacer edges relative to the box, used to pick the handler.
                _topSpacer: { top: topRect.top - box.top, bottom: topRect.bottom - box.top, height: topRect.height },
                _bottomSpacer: { top: bottomRect.top - box.top, bottom: bottomRect.bottom - box.top, height: bottomRect.height }
            };
        }

        function expandedRows() {
            return Array.from(container.querySelectorAll("[data-page][data-row]")).map(row => ({
                page: parseInt(row.getAttribute("data-page"), 10) || 0,
                row: parseInt(row.getAttribute("data-row"), 10) || 0,
                height: round(row.getBoundingClientRect().height)
            }));
        }

        function report() {
            const m = measure();
            const rows = expandedRows();
            const inView = s => s.height > 0 && s.top < m.scrollBoxHeight && s.bottom > 0;

            if (inView(m._bottomSpacer)) {
                dotNetRef.invokeMethodAsync("HandleNextPage", m.bottomSpacerOffset, m.scrollBoxHeight,
                    m.visibleHeaderHeight, m.visibleFooterHeight, m.topHiddenRowsHeight,
                    m.bottomHiddenRowsHeight, m.visibleRowsHeight, rows);
            } else if (inView(m._topSpacer)) {
                dotNetRef.invokeMethodAsync("HandlePreviousPage", m.topSpacerOffset, m.scrollBoxHeight,
                    m.visibleHeaderHeight, m.visibleFooterHeight, m.topHiddenRowsHeight,
                    m.bottomHiddenRowsHeight, m.visibleRowsHeight, rows);
            } else {
                dotNetRef.invokeMethodAsync("HandleRowVisibilityChange", m.topHiddenRowsHeight,
                    m.bottomHiddenRowsHeight, m.visibleRowsHeight, m.bottomSpacerOffset, m.scrollTop, rows);
            }
        }

        // Handles at most one scroll every `throttle` ms, and always the last one.
        let lastRun = 0;
        let timer = null;
        function onScroll() {
            const wait = (throttle || 0) - (Date.now() - lastRun);
            if (wait <= 0) {
                lastRun = Date.now();
                report();
            } else if (timer === null) {
                timer = setTimeout(function () {
                    timer = null;
                    lastRun = Date.now();
                    report();
                }, wait);
            }
        }

        let resizePending = false;
        function onResize() {
            if (resizePending) return;
            resizePending = true;
            window.requestAnimationFrame(function () {
                resizePending = false;
                dotNetRef.invokeMethodAsync("HandleWindowResize", window.innerWidth, window.innerHeight);
            });
        }

        scrollTarget.addEventListener("scroll", onScroll, { passive: true });
        window.addEventListener("resize", onResize);

        return {
            getWindowWidth: () => window.innerWidth,
            getWindowHeight: () => window.innerHeight,
            getAllMeasurements: function () {
                const m = measure();
                delete m._topSpacer;
                delete m._bottomSpacer;
                return m;
            },
            scrollBy: (x, y) => scrollTarget.scrollBy(x, y),
            scrollTo: y => scrollTarget.scrollTo({ top: y }),
            getRowHeight: row => row ? round(row.getBoundingClientRect().height) : 0,
            dispose: function () {
                scrollTarget.removeEventListener("scroll", onScroll);
                window.removeEventListener("resize", onResize);
                if (timer !== null) clearTimeout(timer);
            }
        };
    };

    // --- ConnectWallet: browser wallet (window.ethereum) ---------------------------------------
    // Returns the first account the wallet shares, or null without a wallet or on refusal.
    window.connectToMetaMask = async function () {
        if (!window.ethereum) return null;
        try {
            const accounts = await window.ethereum.request({ method: "eth_requestAccounts" });
            return accounts && accounts.length > 0 ? accounts[0] : null;
        } catch (e) {
            console.warn("Wallet connection failed", e);
            return null;
        }
    };

    // Asks the wallet to sign a typed verification message for the address; returns the signature
    // or null.
    window.signTypedDataV3 = async function (address) {
        if (!window.ethereum || !address) return null;
        const typedData = {
            types: {
                EIP712Domain: [{ name: "name", type: "string" }, { name: "version", type: "string" }],
                Verification: [{ name: "wallet", type: "address" }, { name: "contents", type: "string" }]
            },
            primaryType: "Verification",
            domain: { name: "Wallet verification", version: "1" },
            message: { wallet: address, contents: "Verify ownership of this wallet" }
        };
        try {
            return await window.ethereum.request({
                method: "eth_signTypedData_v3",
                params: [address, JSON.stringify(typedData)]
            });
        } catch (e) {
            console.warn("Wallet signature failed", e);
            return null;
        }
    };
})();
