// SmartDisplay: JS functions called by the components (Display, ScreenSaver)

// Display: posun zoznamu položiek na koniec
window.scrollToBottom = function (element) {
    if (element) {
        element.scrollTop = element.scrollHeight;
    }
};

// ScreenSaver: hodiny #timeDisplay sa presúvajú po obrazovke
window.startScreensaverAnimation = function () {
    if (window.screensaverTimer) {
        clearInterval(window.screensaverTimer);
    }

    const move = function () {
        const time = document.getElementById("timeDisplay");
        if (!time) {
            clearInterval(window.screensaverTimer);
            window.screensaverTimer = null;
            return;
        }
        const maxX = Math.max(0, window.innerWidth - time.offsetWidth);
        const maxY = Math.max(0, window.innerHeight - time.offsetHeight);
        time.style.left = Math.floor(Math.random() * maxX) + "px";
        time.style.top = Math.floor(Math.random() * maxY) + "px";
    };

    move();
    window.screensaverTimer = setInterval(move, 5000);
};
