<%@ Page Language="C#" Inherits="CMS.UIControls.GetFilePage" %>
<script runat="server">
    // Serves the attachment given by the query parameter "guid" (CMS_Attachment): 304 when the
    // browser's copy is current, the ranges asked for (206), 404 for an unknown file.
    public override bool AllowCache
    {
        get { return mAllowCache ?? true; }
        set { mAllowCache = value; }
    }


    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        mCompleted = false;

        System.Data.DataSet ds = CMS.SettingsProvider.SqlHelperClass.ExecuteQuery("SELECT * FROM CMS_Attachment WHERE AttachmentGUID = @GUID",
            new object[,] { { "@GUID", CMS.GlobalHelper.ValidationHelper.GetGuid(Request.QueryString["guid"], Guid.Empty).ToString(), null } }, CMS.IDataConnectionLibrary.QueryTypeEnum.SQLQuery);
        if (CMS.GlobalHelper.DataHelper.DataSourceIsEmpty(ds))
        {
            NotFound();
            CompleteRequest();
            return;
        }

        var attachment = new CMS.DocumentEngine.AttachmentInfo(ds.Tables[0].Rows[0]);
        if (!CheckRequiredMimeType(attachment))
        {
            NotFound();
            CompleteRequest();
            return;
        }

        ETag = "\"" + attachment.AttachmentGUID + "\"";
        DateTime lastModified = attachment.AttachmentLastModified;
        if (ETagsMatch(ETag, lastModified))
        {
            RespondNotModified(ETag);
            return;
        }

        Response.ContentType = attachment.AttachmentMimeType;
        SetDisposition(attachment.AttachmentName, attachment.AttachmentExtension);
        SetTimeStamps(lastModified);
        Response.Cache.SetETag(ETag);
        WriteBytes(attachment.AttachmentBinary);
        CompleteRequest();
    }
</script>
