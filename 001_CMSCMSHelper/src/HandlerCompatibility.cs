/*
 * Connects the platform's document, object, security, exception and workflow events to legacy
 * handler objects obtained from EventHelper, so that older custom handler code still runs. Init
 * reads the custom-handler setting once and, only if it is on, subscribes the static methods
 * below. Each of those methods takes the event arguments apart and passes the relevant members to
 * the matching legacy handler method. Content, authorization and authentication handlers assign
 * the legacy return value back into the event arguments, so the legacy code can replace what the
 * event reports. Object handlers first resolve the object's data class and call the class-based
 * legacy methods only when one is found.
 */
using System;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.GlobalEventHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;


namespace CMS.CMSHelper
{
    /// <summary>
    /// Handler compatibility helper.
    /// </summary>
    public static class HandlerCompatibility
    {
        /// <summary>
        /// Sets handlers compatibility.
        /// </summary>
        public static void Init()
        {
            // If the old handler settings is turned on
            if (SettingsKeyProvider.UseCustomHandlers)
            {
                // Document handlers
                DocumentEvents.Insert.Before += Document_Insert_Before;
                // Each Before subscription is paired with its After counterpart, so a legacy
                // handler sees both sides of the operation, provided the event raises both.
                DocumentEvents.Insert.After += Document_Insert_After;
                // Linked-document inserts reuse the ordinary insert handlers. The legacy
                // OnBeforeInsert and OnAfterInsert therefore receive links through the same node,
                // target parent ID and tree provider arguments as regular inserts.
                DocumentEvents.InsertLink.Before += Document_Insert_Before;
                DocumentEvents.InsertLink.After += Document_Insert_After;
                DocumentEvents.InsertNewCulture.Before += Document_InsertNewCulture_Before;
                DocumentEvents.InsertNewCulture.After += Document_InsertNewCulture_After;
                DocumentEvents.Update.Before += Document_Update_Before;
                DocumentEvents.Update.After += Document_Update_After;
                DocumentEvents.Delete.Before += Document_Delete_Before;
                DocumentEvents.Delete.After += Document_Delete_After;
                DocumentEvents.Copy.Before += Document_Copy_Before;
                DocumentEvents.Copy.After += Document_Copy_After;
                DocumentEvents.Move.Before += Document_Move_Before;
                DocumentEvents.Move.After += Document_Move_After;

                // Security handlers
                DocumentEvents.FilterDataSetByPermissions.Execute += Document_FilterDataSetByPermissions_Execute;
                // Both document security subscriptions forward to the legacy security handler.
                // Only AuthorizeDocument writes a result back; FilterDataSetByPermissions relies
                // on the handler acting on the data it is given.
                DocumentEvents.AuthorizeDocument.Execute += Document_AuthorizeDocument_Execute;

                // Document content handler
                DocumentEvents.GetContent.Execute += Document_GetContent_Execute;

                // Object handlers
                ObjectEvents.Insert.Before += Object_Insert_Before;
                // Object events go through GetDataClass. Objects without a data class still reach
                // the legacy delete callbacks through the class-name and ID overloads, but they
                // never reach the insert or update callbacks.
                ObjectEvents.Insert.After += Object_Insert_After;
                ObjectEvents.Update.Before += Object_Update_Before;
                ObjectEvents.Update.After += Object_Update_After;
                ObjectEvents.Delete.Before += Object_Delete_Before;
                ObjectEvents.Delete.After += Object_Delete_After;
                
                // Object content handler
                ObjectEvents.GetContent.Execute += Object_GetContent_Execute;

                // Security handlers
                SecurityEvents.Authenticate.Execute += Security_Authenticate_Execute;
                // Each authorization subscription passes the event's current result into the
                // legacy handler and stores its return value, so the legacy code can grant or
                // deny.
                SecurityEvents.AuthorizeClass.Execute += Security_AuthorizeClass_Execute;
                SecurityEvents.AuthorizeResource.Execute += Security_AuthorizeResource_Execute;
                SecurityEvents.AuthorizeUIElement.Execute += Security_AuthorizeUIElement_Execute;

                // Exception handler
                SystemEvents.Exception.Execute += System_Exception_Execute;

                // Workflow handlers
                WorkflowEvents.Approve.Before += Workflow_Approve_Before;
                // Workflow subscriptions are made last, after the exception handler. All of them
                // are added in the same call as the document handlers and depend on the same
                // setting.
                WorkflowEvents.Approve.After += Workflow_Approve_After;
                WorkflowEvents.CheckIn.Before += Workflow_CheckIn_Before;
                WorkflowEvents.CheckIn.After += Workflow_CheckIn_After;
                WorkflowEvents.CheckOut.Before += Workflow_CheckOut_Before;
                WorkflowEvents.CheckOut.After += Workflow_CheckOut_After;
                WorkflowEvents.Publish.Before += Workflow_Publish_Before;
                WorkflowEvents.Publish.After += Workflow_Publish_After;
                WorkflowEvents.Reject.Before += Workflow_Reject_Before;
                WorkflowEvents.Reject.After += Workflow_Reject_After;
            }
        }


        #region "Handlers"

        #region "Workflow"

        /// <summary>
        /// Occurs before document is rejected by workflow.
        /// </summary>
        private static void Workflow_Reject_Before(object sender, WorkflowEventArgs e)
        {
            // The acting user is taken from the tree provider's UserInfo rather than from the
            // workflow arguments. The previous step is passed only by the After variants of reject
            // and approve.
            EventHelper.GetWorkflowHandler().OnBeforeReject(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is rejected by workflow.
        /// </summary>
        private static void Workflow_Reject_After(object sender, WorkflowEventArgs e)
        {
            // e.PreviousStep is included here so the legacy handler can tell which step the
            // document left when it was rejected.
            EventHelper.GetWorkflowHandler().OnAfterReject(e.Document, e.PreviousStep, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is published by workflow.
        /// </summary>
        private static void Workflow_Publish_Before(object sender, WorkflowEventArgs e)
        {
            // Unlike the other workflow forwards, the publish calls pass no user. Only the
            // document and the tree provider are given.
            EventHelper.GetWorkflowHandler().OnBeforePublish(e.Document, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is published by workflow.
        /// </summary>
        private static void Workflow_Publish_After(object sender, WorkflowEventArgs e)
        {
            // This mirrors the before-publish call with the same two arguments.
            EventHelper.GetWorkflowHandler().OnAfterPublish(e.Document, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is checked out by workflow.
        /// </summary>
        private static void Workflow_CheckOut_Before(object sender, WorkflowEventArgs e)
        {
            // Check-out, check-in and approve-before all share the argument order of document,
            // user, tree provider.
            EventHelper.GetWorkflowHandler().OnBeforeCheckOut(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is checked out by workflow.
        /// </summary>
        private static void Workflow_CheckOut_After(object sender, WorkflowEventArgs e)
        {
            EventHelper.GetWorkflowHandler().OnAfterCheckOut(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before new document is checked in by workflow.
        /// </summary>
        private static void Workflow_CheckIn_Before(object sender, WorkflowEventArgs e)
        {
            // The same user source as in the other workflow handlers is used here: the tree
            // provider's UserInfo.
            EventHelper.GetWorkflowHandler().OnBeforeCheckIn(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is checked in by workflow.
        /// </summary>
        private static void Workflow_CheckIn_After(object sender, WorkflowEventArgs e)
        {
            EventHelper.GetWorkflowHandler().OnAfterCheckIn(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is approved by workflow.
        /// </summary>
        private static void Workflow_Approve_Before(object sender, WorkflowEventArgs e)
        {
            EventHelper.GetWorkflowHandler().OnBeforeApprove(e.Document, e.TreeProvider.UserInfo, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is approved by workflow.
        /// </summary>
        private static void Workflow_Approve_After(object sender, WorkflowEventArgs e)
        {
            // As with reject, the after-approve call adds e.PreviousStep between the document and
            // the user.
            EventHelper.GetWorkflowHandler().OnAfterApprove(e.Document, e.PreviousStep, e.TreeProvider.UserInfo, e.TreeProvider);
        }

        #endregion


        #region "Exception"

        /// <summary>
        /// Only e.Exception is forwarded. The sender and any other members of the system event
        /// arguments are not passed to the legacy exception handler.
        /// </summary>
        private static void System_Exception_Execute(object sender, SystemEventArgs e)
        {
            EventHelper.GetExceptionHandler().OnException(e.Exception);
        }

        #endregion


        #region "Document"

        /// <summary>
        /// Occurs before document is inserted.
        /// </summary>
        public static void Document_Insert_Before(object sender, DocumentEventArgs e)
        {
            // The target parent ID is forwarded for insert, copy and move, but not for the
            // after-copy and after-move calls, which receive only the node and the provider.
            EventHelper.GetTreeNodeHandler().OnBeforeInsert(e.Node, e.TargetParentNodeID, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is inserted.
        /// </summary>
        public static void Document_Insert_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterInsert(e.Node, e.TargetParentNodeID, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before new culture version of document is inserted.
        /// </summary>
        public static void Document_InsertNewCulture_Before(object sender, DocumentEventArgs e)
        {
            // New culture versions pass no parent ID, since the node already has its place in the
            // tree.
            EventHelper.GetTreeNodeHandler().OnBeforeInsertNewCultureVersion(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after new culture version of document is inserted.
        /// </summary>
        public static void Document_InsertNewCulture_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterInsertNewCultureVersion(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is updated.
        /// </summary>
        public static void Document_Update_Before(object sender, DocumentEventArgs e)
        {
            // Update, delete and their After variants all pass just the node and the tree
            // provider.
            EventHelper.GetTreeNodeHandler().OnBeforeUpdate(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is updated.
        /// </summary>
        public static void Document_Update_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterUpdate(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is deleted.
        /// </summary>
        public static void Document_Delete_Before(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnBeforeDelete(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is deleted.
        /// </summary>
        public static void Document_Delete_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterDelete(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is copied.
        /// </summary>
        public static void Document_Copy_Before(object sender, DocumentEventArgs e)
        {
            // Only before-copy receives e.IncludeChildren. The legacy handler learns whether the
            // subtree is copied here, not in the after call.
            EventHelper.GetTreeNodeHandler().OnBeforeCopy(e.Node, e.TargetParentNodeID, e.IncludeChildren, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is copied.
        /// </summary>
        public static void Document_Copy_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterCopy(e.Node, e.TreeProvider);
        }


        /// <summary>
        /// Occurs before document is moved.
        /// </summary>
        public static void Document_Move_Before(object sender, DocumentEventArgs e)
        {
            // Before-move gets the destination parent ID, so the legacy code can inspect where the
            // node is going before it moves.
            EventHelper.GetTreeNodeHandler().OnBeforeMove(e.Node, e.TargetParentNodeID, e.TreeProvider);
        }


        /// <summary>
        /// Occurs after document is moved.
        /// </summary>
        public static void Document_Move_After(object sender, DocumentEventArgs e)
        {
            EventHelper.GetTreeNodeHandler().OnAfterMove(e.Node, e.TreeProvider);
        }

        #endregion


        #region "Object"

        /// <summary>
        /// Gets the class of the object.
        /// </summary>
        /// <param name="obj">Object</param>
        private static IDataClass GetDataClass(BaseInfo obj)
        {
            // A null object yields null. The object handlers then skip the class-based legacy call
            // rather than failing inside it.
            if (obj == null)
            {
                return null;
            }
            GeneralizedInfo info = obj.Generalized;
            // Only generalized infos of the GeneralizedAbstractInfo kind expose a DataClass. Any
            // other generalized type also yields null, so such objects bypass the class-based
            // callbacks.
            if (info is GeneralizedAbstractInfo)
            {
                return ((GeneralizedAbstractInfo)info).DataClass;
            }
            return null;
        }


        /// <summary>
        /// Occurs before object is inserted.
        /// </summary>
        public static void Object_Insert_Before(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                // The second argument is always null in these class-based object forwards.
                EventHelper.GetDataHandler().OnBeforeInsert(dataClass, null);
            }
        }


        /// <summary>
        /// Occurs after object is inserted.
        /// </summary>
        public static void Object_Insert_After(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                // This is called only after the data class check passes, just like the
                // before-insert call.
                EventHelper.GetDataHandler().OnAfterInsert(dataClass, null);
            }
        }


        /// <summary>
        /// Occurs before object is updated.
        /// </summary>
        public static void Object_Update_Before(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                // Updates without a resolvable data class produce no legacy call at all, because
                // there is no name-and-ID fallback as there is for deletes.
                EventHelper.GetDataHandler().OnBeforeUpdate(dataClass, null);
            }
        }


        /// <summary>
        /// Occurs after object is updated.
        /// </summary>
        public static void Object_Update_After(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                EventHelper.GetDataHandler().OnAfterUpdate(dataClass, null);
            }
        }


        /// <summary>
        /// Occurs before object is deleted.
        /// </summary>
        public static void Object_Delete_Before(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                EventHelper.GetDataHandler().OnBeforeDelete(dataClass, null);
            }

            // This second call runs for every deleted object, whether or not a data class was
            // found. An object with a data class therefore triggers two OnBeforeDelete calls, one
            // per overload. e.Object is dereferenced directly here, so it must not be null.
            GeneralizedInfo info = e.Object.Generalized;
            EventHelper.GetDataHandler().OnBeforeDelete(info.ObjectClassName, info.ObjectID, null);
        }


        /// <summary>
        /// Occurs after object is deleted.
        /// </summary>
        public static void Object_Delete_After(object sender, ObjectEventArgs e)
        {
            IDataClass dataClass = GetDataClass(e.Object);
            if (dataClass != null)
            {
                EventHelper.GetDataHandler().OnAfterDelete(dataClass, null);
            }

            // The after-delete path follows the same two-call pattern, identifying the object by
            // ObjectClassName and ObjectID.
            GeneralizedInfo info = e.Object.Generalized;
            EventHelper.GetDataHandler().OnAfterDelete(info.ObjectClassName, info.ObjectID, null);
        }

        #endregion


        #region "Content"

        public static void Object_GetContent_Execute(object sender, ObjectEventArgs e)
        {
            // The returned content replaces e.Content, so the legacy handler may rewrite object
            // content completely.
            e.Content = EventHelper.GetDataHandler().OnGetContent(e.Object, e.Content);
        }


        private static void Document_GetContent_Execute(object sender, DocumentEventArgs e)
        {
            // This works like the object content handler: the legacy handler receives the node and
            // its current content, and its return value becomes e.Content.
            e.Content = EventHelper.GetDataHandler().OnGetContent(e.Node, e.Content);
        }

        #endregion


        #region "Security"

        private static void Security_AuthorizeUIElement_Execute(System.Object sender, AuthorizationEventArgs e)
        {
            // The incoming e.Authorized is passed as the default the legacy handler may keep or
            // override. Whatever it returns replaces the event's result, and later subscribers see
            // that value.
            e.Authorized = EventHelper.GetSecurityHandler().OnUIElementAuthorization(e.User, e.ResourceName, e.ElementName, e.Authorized);
        }


        private static void Security_AuthorizeResource_Execute(System.Object sender, AuthorizationEventArgs e)
        {
            // This is the resource variant: the resource name and permission name are forwarded
            // together with the current authorization result.
            e.Authorized = EventHelper.GetSecurityHandler().OnResourceAuthorization(e.User, e.ResourceName, e.PermissionName, e.Authorized);
        }


        private static void Security_AuthorizeClass_Execute(System.Object sender, AuthorizationEventArgs e)
        {
            // The class variant uses e.ClassName instead of a resource name, with the same
            // pass-through of the current result.
            e.Authorized = EventHelper.GetSecurityHandler().OnClassNameAuthorization(e.User, e.ClassName, e.PermissionName, e.Authorized);
        }


        private static void Security_Authenticate_Execute(System.Object sender, AuthenticationEventArgs eventArgs)
        {
            // The legacy return value replaces eventArgs.User after an explicit cast. Null passes
            // through, which leaves the user unset, while a returned object that is not a UserInfo
            // makes the cast throw InvalidCastException.
            eventArgs.User = (UserInfo)EventHelper.GetSecurityHandler().OnAuthentication(eventArgs.User, eventArgs.UserName, eventArgs.Password);
        }


        private static void Document_AuthorizeDocument_Execute(System.Object sender, DocumentAuthorizationEventArgs e)
        {
            // The legacy handler receives the current AuthorizationResult, and its return value is
            // cast back to AuthorizationResultEnum and stored in the event.
            e.AuthorizationResult = (AuthorizationResultEnum)EventHelper.GetSecurityHandler().OnTreeNodeAuthorization(e.User, e.Document, e.PermissionName, e.AuthorizationResult);
        }


        private static void Document_FilterDataSetByPermissions_Execute(System.Object sender, DocumentAuthorizationEventArgs e)
        {
            // Nothing is assigned back to the event arguments. Any filtering has to happen by the
            // legacy handler changing e.Data itself.
            EventHelper.GetSecurityHandler().OnFilterDataSetByPermissions(e.User, e.Data, e.PermissionName);
        }

        #endregion

        #endregion
    }
}
