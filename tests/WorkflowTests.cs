/*
 * Puts recording stubs into the workflow engine and checks what approving documents does.
 * CreateWorkflow writes a three-step workflow and its action row straight into SQL and inserts
 * documents in the first step, and WorkflowManager.Approve then moves them on. RecordingAction is
 * loaded by assembly and class name from the action row. It records its runs in SiteHost.Seen and
 * can be held back by Gate, so a test can look at a document while its action is still running.
 * CustomWorkflowHandler records approval events once the handlers assembly name points to its
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.GlobalEventHelper;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.Tests;
using CMS.WorkflowEngine;
using Xunit;

namespace CMS.Tests.RecordingHandlers
{
    /// <summary>
    /// The workflow handler of the recording handler assembly.
    /// </summary>
    public class CustomWorkflowHandler : AbstractWorkflowHandler
    {
        /// <summary>
        /// Casts the untyped arguments and records the document name before approval and the name
        /// of the step it left after approval.
        /// </summary>
        public override void OnBeforeApprove(object treeNodeObj, object userInfoObj, object tree) => SiteHost.Seen.Add("before approve " + ((TreeNode)treeNodeObj).DocumentName);

        public override void OnAfterApprove(object treeNodeObj, object previousStepObj, object userInfoObj, object tree) => SiteHost.Seen.Add("after approve from " + ((WorkflowStepInfo)previousStepObj).StepName);
    }
}


namespace CMS.Tests
{
    /// <summary>
    /// Action of the test workflow's action step: waits for Gate, throws for the document "Bad", else notes the call in SiteHost.Seen.
    /// </summary>
    public class RecordingAction : BaseWorkflowAction<TreeNode, TreeNode, WorkflowActionEnum>
    {
        /// <summary>
        /// Starts signalled, so actions run at once unless a test resets it, and it is static, so
        /// one gate holds every action instance.
        /// </summary>
        public static readonly ManualResetEvent Gate = new ManualResetEvent(true);

        public override void Execute()
        {
            Gate.WaitOne();
            // Throwing here gives the test one document whose action fails.
            if (Arguments.InfoObject.DocumentName == "Bad")
            {
                throw new InvalidOperationException("action failed");
            }
            // Locked because queued actions run on another thread while the test thread may read
            // or clear Seen.
            lock (SiteHost.Seen) SiteHost.Seen.Add("action on " + Arguments.InfoObject.DocumentName + " in " + Arguments.ActionStep.StepName);
        }
    }


    /// <summary>
    /// 029 workflow: the document manager's steps and action steps, its events reaching the custom handlers.
    /// </summary>
    public class WorkflowTests
    {
        /// <summary>
        /// Waits up to 20 s for the condition.
        /// </summary>
        internal static bool Poll(Func<bool> condition)
        {
            // Tries up to 200 times at 100 ms, then checks the condition once more so the result
            // reflects the final state.
            for (int i = 0; (i < 200) && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }


        internal static string Query(string sql)
        {
            var rows = SqlHelperClass.ExecuteQuery(sql, null, QueryTypeEnum.SQLQuery).Tables[0].Rows.Cast<DataRow>();
            // Rows are joined by commas and column values by spaces, so an empty column leaves a
            // trailing space, as in "Sync 3 ".
            return string.Join(",", rows.Select(r => string.Join(" ", r.ItemArray)));
        }


        /// <summary>
        /// The workflow edit, act (action step running RecordingAction), publish, and a document of each name in its step edit.
        /// </summary>
        private static List<TreeNode> CreateWorkflow(TreeProvider tree, params string[] names)
        {
            // The steps below all set StepActionID 1, so this row is expected to get ID 1.
            SqlHelperClass.ExecuteQuery("INSERT INTO CMS_WorkflowAction (ActionName, ActionAssemblyName, ActionClass) VALUES ('record', 'CMS.Tests', 'CMS.Tests.RecordingAction')", null, QueryTypeEnum.SQLQuery);
            // Each entry gives the name, order and step type. Only act has type 1, and it is the
            // step whose action RecordingAction performs.
            foreach (var step in new[] { "edit 1 0", "act 2 1", "publish 3 0" }.Select(s => s.Split(' ')))
            {
                SqlHelperClass.ExecuteQuery("INSERT INTO CMS_WorkflowStep (StepName, StepDisplayName, StepWorkflowID, StepOrder, StepType, StepActionID) VALUES (@Name, @Name, 1, @Order, @Type, 1)",
                    new object[,] { { "@Name", step[0], null }, { "@Order", int.Parse(step[1]), null }, { "@Type", int.Parse(step[2]), null } }, QueryTypeEnum.SQLQuery);
            }
            return names.Select(name =>
            {
                var node = new TreeNode("CMS.Folder") { DocumentName = name };
                // New documents start in the edit step, which is taken to have ID 1.
                node.SetValue("DocumentWorkflowStepID", 1);
                DocumentHelper.InsertDocument(node, 1, tree);
                return node;
            }).ToList();
        }


        [Fact]
        public void ActionStepsRunTheirActionSyncOrInTheQueue()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                lock (SiteHost.Seen) SiteHost.Seen.Clear();
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                var nodes = CreateWorkflow(tree, "Sync", "Async", "Bad");
                var manager = new WorkflowManager(tree);

                WorkflowStepInfo step;
                // With async processing off, Approve runs the action inline and returns the step
                // after it, publish.
                using (new WorkflowActionContext { ProcessActionsAsync = false })
                {
                    step = manager.Approve(nodes[0]);
                }

                // With Gate closed, the queued action blocks, so Approve returns null and the
                // document is read while still in act and marked running.
                RecordingAction.Gate.Reset();
                WorkflowStepInfo asyncStep = manager.Approve(nodes[1]);
                string running = Query("SELECT DocumentWorkflowStepID, DocumentWorkflowActionStatus FROM CMS_Document WHERE DocumentName = 'Async'");
                // Releasing Gate lets the Async action finish. Bad's action then runs in the queue
                // and throws.
                RecordingAction.Gate.Set();
                manager.Approve(nodes[2]);

                // Waits until the failure has been logged once and Async has reached publish, step
                // 3.
                Poll(() => Query("SELECT COUNT(*) FROM CMS_EventLog WHERE EventCode = 'PROCESSACTION'") == "1" && Query("SELECT DocumentWorkflowStepID FROM CMS_Document WHERE DocumentName = 'Async'") == "3");
                return step.StepName + " | " + (asyncStep == null) + " " + running + " | " + string.Join(",", SiteHost.Seen)
                    + " | " + Query("SELECT DocumentName, DocumentWorkflowStepID, DocumentWorkflowActionStatus FROM CMS_Document WHERE DocumentWorkflowStepID > 0 ORDER BY DocumentID")
                    + " | " + Query("SELECT Source, EventCode FROM CMS_EventLog WHERE EventCode = 'PROCESSACTION'");
            });

            // The failed action leaves the document in the action step, still marked running
            Assert.Equal("publish | True 2 ##RUNNING## | action on Sync in act,action on Async in act | Sync 3 ,Async 3 ,Bad 2 ##RUNNING## | Content PROCESSACTION", result);
        }


        [Fact]
        public void ApproveReachesTheCustomWorkflowHandler()
        {
            var host = SiteHost.Create();
            host.Run(new Setting { Name = "CMSUseCustomHandlers", Value = "True" }.Set);
            // The request comes after the setting, so the site starts with custom handlers on, and
            // the handler read below is the custom one.
            host.Request("GET", "/");

            string result = host.Eval(() =>
            {
                string handler = EventHelper.GetWorkflowHandler().GetType().FullName;
                // Switching the assembly name afterwards sends the events to CustomWorkflowHandler
                // in RecordingHandlers, as the recorded approve entries show, while handler keeps
                // the name read before the switch.
                EventHelper.HandlersAssemblyName = "CMS.Tests.RecordingHandlers";
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                var node = CreateWorkflow(tree, "Doc")[0];
                // All steps become type 0, so no action step runs and Approve stops at act.
                SqlHelperClass.ExecuteQuery("UPDATE CMS_WorkflowStep SET StepType = 0", null, QueryTypeEnum.SQLQuery);
                lock (SiteHost.Seen) SiteHost.Seen.Clear();
                string step = new WorkflowManager(tree).Approve(node).StepName;
                return handler + " | " + step + " | " + string.Join(",", SiteHost.Seen);
            });

            Assert.Equal("CMS.CustomEventHandler.CustomWorkflowHandler | act | before approve Doc,after approve from edit", result);
        }
    }
}
