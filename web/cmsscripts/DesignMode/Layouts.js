// Design mode of the portal pages: editing the properties of the page template's web parts in place
// (040 EditableWebPartProperty); the page sets CMSPageTemplateID.

// Root of the application: the folder that holds cmsscripts/DesignMode/Layouts.js
var CMSLayoutsRoot = (function () {
    var src = document.currentScript.src;
    return src.substring(0, src.toLowerCase().lastIndexOf('cmsscripts/designmode/layouts.js'));
})();

// URL of the property dialog (EditProperty.aspx), which saves the web part's property into the template
function GetPropertyDialogUrl(webPartId, propertyName) {
    return CMSLayoutsRoot + 'CMSModules/PortalEngine/UI/WebParts/EditProperty.aspx?templateid=' + CMSPageTemplateID
        + '&webpartid=' + encodeURIComponent(webPartId) + '&propertyname=' + encodeURIComponent(propertyName);
}

// Opens the property dialog of the web part's property
function EditTextProperty(ev, elem, webPartId, propertyName, type, lineNumber, isWireframe, value) {
    window.open(GetPropertyDialogUrl(webPartId, propertyName), 'EditProperty', 'width=500,height=300');
    return false;
}

// The color (EditableWebPartColor) and the list (EditableWebPartList) open the same dialog
var EditColorProperty = EditTextProperty, EditProperty = EditTextProperty;

// Opens the dialog of a form control (EditProperty.aspx with elementId, formcontrol and hash) for the web part's property
function EditFormControlProperty(ev, elem, webPartId, propertyName, dialogUrl) {
    window.open(dialogUrl + GetPropertyDialogUrl(webPartId, propertyName).replace(/^[^?]*\?/, '&'), 'EditProperty', 'width=500,height=300');
    return false;
}

// Saves the value into the web part's property without a dialog: posts the dialog's own form with the value and its save
// button, one save after another
var CMSPropertySaves = Promise.resolve();
function SaveProperty(webPartId, propertyName, value) {
    var url = GetPropertyDialogUrl(webPartId, propertyName);
    var save = function () {
        return fetch(url, { credentials: 'same-origin' }).then(function (response) { return response.text(); }).then(function (html) {
            var form = new DOMParser().parseFromString(html, 'text/html').forms[0], body = new URLSearchParams();
            for (var i = 0; i < form.elements.length; i++) {
                if (form.elements[i].type == 'hidden') {
                    body.append(form.elements[i].name, form.elements[i].value);
                }
            }
            body.append('txtValue', value);
            body.append('btnSave', form.elements['btnSave'].value);
            return fetch(url, { method: 'POST', body: body, credentials: 'same-origin' });
        });
    };
    return CMSPropertySaves = CMSPropertySaves.then(save, save);
}

// The image (EditableToggleWebPartImage) switches to the other image and the property is saved as the other value
function ToggleProperty(ev, elem, webPartId, propertyName, trueImageUrl, falseImageUrl) {
    var value = (elem.getAttribute('src') != trueImageUrl);
    elem.setAttribute('src', value ? trueImageUrl : falseImageUrl);
    SaveProperty(webPartId, propertyName, value ? 'true' : 'false');
    return false;
}

// Calls move on each mouse move until the mouse is up, then up
function WhileMouseDown(move, up) {
    var done = function () {
        document.removeEventListener('mousemove', move);
        document.removeEventListener('mouseup', done);
        up();
    };
    document.addEventListener('mousemove', move);
    document.addEventListener('mouseup', done);
}

// From the resizer's mouse-down (WebPartResizer), the element's width (inverted: moving left widens) or height follows the
// mouse, shown in px in the info element; on mouse up the size is saved into the property, then afterResizeScript runs
function InitHorizontalResizer(webPartId, elementId, propertyName, inverted, infoElementId, afterResizeScript) {
    InitResizer(webPartId, elementId, propertyName, infoElementId, afterResizeScript, 'width', function (ev) { return inverted ? -ev.clientX : ev.clientX; });
}

function InitVerticalResizer(webPartId, elementId, propertyName, infoElementId, afterResizeScript) {
    InitResizer(webPartId, elementId, propertyName, infoElementId, afterResizeScript, 'height', function (ev) { return ev.clientY; });
}

function InitResizer(webPartId, elementId, propertyName, infoElementId, afterResizeScript, dimension, position) {
    var elem = document.getElementById(elementId), info = document.getElementById(infoElementId), start, size;
    WhileMouseDown(function (ev) {
        if (start === undefined) {
            start = position(ev) - ((dimension == 'width') ? elem.offsetWidth : elem.offsetHeight);
        }
        size = Math.max(0, position(ev) - start);
        elem.style[dimension] = size + 'px';
        if (info) {
            info.innerHTML = size + 'px';
        }
    }, function () {
        if (size !== undefined) {
            SaveProperty(webPartId, propertyName, size).then(function () { eval(afterResizeScript || ''); });
        }
    });
}

// While resizing, the boxed image takes the element's size
function InitBoxedImage(elementId, boxedImageId) {
    var elem = document.getElementById(elementId), image = document.getElementById(boxedImageId);
    WhileMouseDown(function () {
        image.style.width = elem.style.width;
        image.style.height = elem.style.height;
    }, function () { });
}

// Opens the file selector (EditableWebPartImage), which hands the chosen file back to SelectImageProperty
var CMSImageProperty = null;
function EditImageProperty(ev, elem, webPartId, propertyName, dialogUrl) {
    CMSImageProperty = { webPartId: webPartId, propertyName: propertyName };
    window.open(dialogUrl, 'SelectFile', 'width=500,height=400');
    return false;
}

// Saves the chosen file's ~/ path into the property and shows it in the image
function SelectImageProperty(imageId, path) {
    SaveProperty(CMSImageProperty.webPartId, CMSImageProperty.propertyName, path);
    document.getElementById(imageId).src = CMSLayoutsRoot + path.substring(2);
}
