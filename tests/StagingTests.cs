/*
 * Runs the staging task workers inside a started site and reads back what they wrote to
 * Staging_Task and CMS_EventLog. GateWorker is a sequential worker whose gate starts closed unless
 * it is built open. A closed one queued ahead of other work lets a test queue several changes and
 * release them together. The test then waits on the Done event of an open worker queued last. Each
 * test first adds an enabled and a disabled staging server for site 1. Every expected task row
 * carries server ID 1, the first one inserted.
 */
using System.Threading;

using CMS.Base;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.Staging;
using CMS.Synchronization;
using CMS.WorkflowEngine;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// A sequential worker that waits for its gate, so the workers queued after it wait too; it sets Done when it ran.
    /// </summary>
    public class GateWorker : AbstractWorker
    {
        /// <summary>
        /// Closed until Set. Run blocks on it, and with RunInSequence the workers queued behind
        /// this one wait as well.
        /// </summary>
        public readonly ManualResetEvent Gate = new ManualResetEvent(false);
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public GateWorker(bool open)
        {
            RunInSequence = true;
            // An open worker runs straight through, so it can serve as the marker at the end of a
            // queue.
            if (open)
            {
                Gate.Set();
            }
        }

        public override void Run()
        {
            // Done is set only after the gate opens. Waiting on Done of the worker queued last
            // therefore waits for the sequential work before it.
            Gate.WaitOne();
            Done.Set();
        }
    }


    /// <summary>
    /// Staging tasks: 029 DocumentTaskWorker and 032 SynchronizationWorker through SynchronizationHelper.LogObjectChange,
    /// against a staging server of the site Default and a disabled one.
    /// </summary>
    public class StagingTests
    {
        private static void CreateServers()
        {
            // In the fresh database each site builds, this first insert gets ServerID 1, the value
            // the expected task rows show. The disabled server 'off' must get no tasks.
            SqlHelperClass.ExecuteQuery("INSERT INTO Staging_Server (ServerName, ServerSiteID, ServerEnabled) VALUES ('target', 1, 1)", null, QueryTypeEnum.SQLQuery);
            SqlHelperClass.ExecuteQuery("INSERT INTO Staging_Server (ServerName, ServerSiteID, ServerEnabled) VALUES ('off', 1, 0)", null, QueryTypeEnum.SQLQuery);
        }


        /// <summary>
        /// TaskType DESC puts UpdateDocument before CreateDocument before ChangeOrder, and the
        /// alias path breaks ties, so the joined result has a fixed order.
        /// </summary>
        private const string Tasks = "SELECT TaskType, TaskNodeAliasPath, TaskServerID FROM Staging_Task ORDER BY TaskType DESC, TaskNodeAliasPath";


        [Fact]
        public void DocumentTaskWorkerLogsTheTasksOfItsThreeRuns()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                CreateServers();
                var tree = new TreeProvider(UserInfoProvider.GetUserInfo("administrator"));
                var news = new TreeNode("CMS.Folder") { DocumentName = "News" };
                DocumentHelper.InsertDocument(news, 1, tree);
                var first = new TreeNode("cms.file") { DocumentName = "First" };
                first.SetValue("FileName", "first.txt");
                DocumentHelper.InsertDocument(first, news.NodeID, tree);

                // The pattern /News% matches both /News and /News/First, so this run must log two
                // UpdateDocument tasks. The poll holds back the next run until both rows exist.
                new DocumentTaskWorker { SiteName = "Default", AliasPath = "/News%", TaskType = TaskTypeEnum.UpdateDocument }.RunMultipleAsync();
                WorkflowTests.Poll(() => WorkflowTests.Query("SELECT COUNT(*) FROM Staging_Task") == "2");
                new DocumentTaskWorker { Node = first, TaskType = TaskTypeEnum.CreateDocument }.RunAsync();
                WorkflowTests.Poll(() => WorkflowTests.Query("SELECT COUNT(*) FROM Staging_Task") == "3");
                // The order change of /News/% and a site-wide update run together. The expected
                // total of four means only a ChangeOrder row is added, and exactly one LOGTASK
                // event from source Staging must appear.
                new DocumentTaskWorker { SiteName = "Default", AliasPath = "/News/%" }.RunOrderChangeAsync();
                new DocumentTaskWorker { SiteName = "Default", TaskType = TaskTypeEnum.UpdateDocument }.RunMultipleAsync();
                WorkflowTests.Poll(() => WorkflowTests.Query("SELECT COUNT(*) FROM Staging_Task") == "4" && WorkflowTests.Query("SELECT COUNT(*) FROM CMS_EventLog WHERE EventCode = 'LOGTASK'") == "1");

                // The CreateDocument task must carry the node as XML with a cms_file root element,
                // including its FileName field.
                string data = WorkflowTests.Query("SELECT TaskData FROM Staging_Task WHERE TaskType = 'CreateDocument'");
                return WorkflowTests.Query(Tasks) + " | " + data.StartsWith("<cms_file><") + " " + data.Contains("<FileName>first.txt</FileName>")
                    + " | " + WorkflowTests.Query("SELECT Source, EventCode FROM CMS_EventLog WHERE EventCode LIKE 'LOG%'");
            });

            Assert.Equal("UpdateDocument /News 1,UpdateDocument /News/First 1,CreateDocument /News/First 1,ChangeOrder /News/First 1 | True True | Staging LOGTASK", result);
        }


        [Fact]
        public void QueuedObjectChangesAreLoggedOnceUnderTheQueuingUser()
        {
            string result = SiteHost.Start().Eval(() =>
            {
                CreateServers();
                var resource = new ResourceInfo();
                resource.SetValue("ResourceName", "CMS.Staged");
                ResourceInfoProvider.SetResourceInfo(resource);
                var admin = UserInfoProvider.GetUserInfo("administrator");

                // The blocker goes into the queue first with its gate closed. The open worker last
                // is queued after the three changes and can only finish once the blocker's gate is
                // opened.
                var blocker = new GateWorker(false);
                var last = new GateWorker(true);
                CMSWorkerQueue.QueueWorker(blocker);
                // The changes are logged under the administrator's context, so the expected row's
                // TaskUserID must equal admin.UserID.
                using (new CMSActionContext(admin))
                {
                    SynchronizationHelper.LogObjectChange(new LogObjectChangeSettings { InfoObj = resource, TaskType = TaskTypeEnum.UpdateObject, RunAsynchronously = true });
                    SynchronizationHelper.LogObjectChange(new LogObjectChangeSettings { InfoObj = resource, TaskType = TaskTypeEnum.UpdateObject, RunAsynchronously = true });
                    // This change has no InfoObj. The expected result is one task row and one
                    // LOGOBJECTTASK event from source Synchronization, so the two identical
                    // updates above must yield a single task.
                    SynchronizationHelper.LogObjectChange(new LogObjectChangeSettings { TaskType = TaskTypeEnum.UpdateObject, RunAsynchronously = true });
                }
                CMSWorkerQueue.QueueWorker(last);
                blocker.Gate.Set();
                // Waits at most 20 seconds. Because the workers run in sequence, last finishing
                // means the work queued before it has run.
                last.Done.WaitOne(20000);

                return WorkflowTests.Query("SELECT TaskType, TaskObjectType, TaskTitle, TaskUserID FROM Staging_Task") + " | " + admin.UserID
                    + " | " + WorkflowTests.Query("SELECT Source, EventCode FROM CMS_EventLog WHERE EventCode = 'LOGOBJECTTASK'");
            });

            // The result splits into the task row, the administrator's ID and the events. The task
            // row must end with that ID.
            string[] parts = result.Split('|');
            Assert.Equal("UpdateObject cms.resource CMS.Staged " + parts[1].Trim(), parts[0].Trim());
            Assert.Equal("Synchronization LOGOBJECTTASK", parts[2].Trim());
        }
    }
}
