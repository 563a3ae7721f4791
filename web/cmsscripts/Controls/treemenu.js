// Tree menu (049 CMSTreeMenu): collapsing the selected item and the menu design of its items on mouse over and out.

// Hides the nested table of the selected item when shown, shows it when hidden; the item's image shows whether it is open
function TreeMenuOnClick(subTableId, imageId, imageUrl, openImageUrl) {
    var table = document.getElementById(subTableId), image = document.getElementById(imageId);
    if (table) {
        var open = (table.style.display == 'none');
        table.style.display = open ? '' : 'none';
        if (image) {
            image.src = open ? openImageUrl : imageUrl;
        }
    }
}

// The item's cell takes the class; on mouse out an empty class gives back the cell's own
function TreeMenuOverClass(itemId, className, browser, isOut, imageId, leftImage, image, rightImage) {
    TreeMenuSetItem(itemId, 'class', className, isOut);
    TreeMenuOverImages(imageId, leftImage, image, rightImage);
}

// The item's cell takes the inline style; on mouse out an empty style gives back the cell's own
function TreeMenuOver(itemId, style, browser, isOut, imageId, leftImage, image, rightImage) {
    TreeMenuSetItem(itemId, 'style', style, isOut);
    TreeMenuOverImages(imageId, leftImage, image, rightImage);
}

// Sets the cell's attribute, keeping the value it had before the mouse first came
function TreeMenuSetItem(itemId, name, value, isOut) {
    var cell = document.getElementById(itemId), own = 'treeMenuOwn_' + name;
    if (!(own in cell)) {
        cell[own] = cell.getAttribute(name) || '';
    }
    cell.setAttribute(name, ((isOut == 1) && (value == '')) ? cell[own] : value);
}

// Each given image goes to the item's left, main and right image
function TreeMenuOverImages(imageId, leftImage, image, rightImage) {
    var urls = { _IMGLEFT: leftImage, _IMGMAIN: image, _IMGRIGHT: rightImage };
    for (var suffix in urls) {
        var img = document.getElementById(imageId + suffix);
        if (img && urls[suffix]) {
            img.src = urls[suffix];
        }
    }
}
