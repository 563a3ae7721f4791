// Design mode of the portal pages: editing the properties of the page template's web parts in place
// (040 EditableWebPartProperty); the page sets CMSPageTemplateID.

// Root of the application: the folder that holds cmsscripts/DesignMode/Layouts.js
var CMSLayoutsRoot = (function () {
    var scripts = document.getElementsByTagName('script');
    var src = scripts[scripts.length - 1].src;
    return src.substring(0, src.toLowerCase().lastIndexOf('cmsscripts/designmode/layouts.js'));
})();

// Opens the property dialog of the web part's property (EditProperty.aspx), which saves it into the template
function EditTextProperty(ev, elem, webPartId, propertyName, type, lineNumber, isWireframe, value) {
    var url = CMSLayoutsRoot + 'CMSModules/PortalEngine/UI/WebParts/EditProperty.aspx?templateid=' + CMSPageTemplateID
        + '&webpartid=' + encodeURIComponent(webPartId) + '&propertyname=' + encodeURIComponent(propertyName);
    window.open(url, 'EditProperty', 'width=500,height=300');
    return false;
}
