using CMS.DataEngine;

namespace CMS.PortalEngine
{
    /// <summary>
    /// Reads the transformations of the classes.
    /// </summary>
    public class TransformationInfoProvider : AbstractInfoProvider<TransformationInfo, TransformationInfoProvider>
    {
        /// <summary>
        /// The transformation of the full name "classname.transformationname" (class names hold dots, the
        /// last one separates), null when there is none or the name has no class part.
        /// </summary>
        public static TransformationInfo GetTransformation(string fullName)
        {
            int dot = (fullName ?? "").LastIndexOf('.');
            if (dot <= 0)
            {
                return null;
            }

            var classes = ConnectionHelper.ExecuteQuery("cms.class.selectall", new object[,] { { "@ClassName", fullName.Substring(0, dot), null } }, "ClassName = @ClassName");
            if (classes.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ProviderObject.GetObjectQuery().WhereEquals("TransformationName", fullName.Substring(dot + 1)).WhereEquals("TransformationClassID", classes.Tables[0].Rows[0]["ClassID"]).TopN(1);
        }


        /// <summary>
        /// Inserts or updates the transformation.
        /// </summary>
        public static void SetTransformation(TransformationInfo transformation)
        {
            ProviderObject.SetInfo(transformation);
        }
    }
}
