// Menu script of the skmMenu stand-in (stubs/skmMenuControl): the two functions its items call. Mouse over gives the
// item the class and shows its sub-menu table (<item id>-subMenu); mouse out gives back the class and hides it.
function skm_mousedOverMenu(id, item, cssClass) {
    item.className = cssClass;
    var subMenu = document.getElementById(id + '-subMenu');
    if (subMenu) {
        subMenu.style.display = '';
    }
}

function skm_mousedOutMenu(id, item, cssClass) {
    item.className = cssClass;
    var subMenu = document.getElementById(id + '-subMenu');
    if (subMenu) {
        subMenu.style.display = 'none';
    }
}
