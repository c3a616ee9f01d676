// AlertWin(title, msg, html, width, height): shows the html (e.g. an iframe) in a box over the page
function AlertWin(title, msg, html, w, h) {
  var d = document.createElement("div");
  d.style.cssText = "position:fixed;left:50%;top:30%;margin-left:-" + (w / 2) + "px;background:#fff;border:1px solid #999;padding:6px;z-index:999";
  d.innerHTML = "<div>" + title + " <a href=\"#\" onclick=\"this.parentNode.parentNode.parentNode.removeChild(this.parentNode.parentNode);return false;\">关闭</a></div>" + msg + html;
  document.body.appendChild(d);
}
