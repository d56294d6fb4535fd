/*
 * Tests how the task and resource tree collections look up rows and how the Gantt and Scheduler
 * row-move arguments rearrange them. Tasks and Resources each build the same tree, A, B(B1,B2), C.
 * Ids flattens a tree into one string, so a whole arrangement is checked with a single assert.
 * Move builds the JSON move request: Gantt rows are named by id, Scheduler rows by flat row index.
 */
using System;
using System.Linq;
using DayPilot.Web.Mvc;
using DayPilot.Web.Mvc.Json;
using Xunit;
using GanttRowMove = DayPilot.Web.Mvc.Events.Gantt.RowMoveArgs;
using SchedulerRowMove = DayPilot.Web.Mvc.Events.Scheduler.RowMoveArgs;

namespace Backend.Tests
{
    public class TreeTests
    {
        private static TaskCollection Tasks()
        {
            var tasks = new TaskCollection();
            foreach (var id in new[] { "A", "B", "C" })
            {
                tasks.Add(new Task { Id = id });
            }
            // Index 1 is B, so B1 and B2 become B's children rather than top-level rows.
            tasks[1].Children.Add(new Task { Id = "B1" });
            tasks[1].Children.Add(new Task { Id = "B2" });
            return tasks;
        }

        private static ResourceCollection Resources()
        {
            var resources = new ResourceCollection();
            foreach (var id in new[] { "A", "B", "C" })
            {
                resources.Add(new Resource(id, id));
            }
            resources[1].Children.Add(new Resource("B1", "B1"));
            resources[1].Children.Add(new Resource("B2", "B2"));
            return resources;
        }

        private static string Ids(TaskCollection tasks)
        {
            // Recurses into children, so the fixture flattens to "A,B(B1,B2),C".
            return String.Join(",", tasks.Select(t => t.Id + (t.Children.Count > 0 ? "(" + Ids(t.Children) + ")" : "")));
        }

        private static string Ids(ResourceCollection resources)
        {
            return String.Join(",", resources.Select(r => r.Id + (r.Children.Count > 0 ? "(" + Ids(r.Children) + ")" : "")));
        }

        private static JsonData Move(string source, string target, string position)
        {
            // Source and target are inserted as raw JSON objects, while position is quoted as a
            // string.
            return JsonData.Parse("{\"source\": " + source + ", \"target\": " + target + ", \"position\": \"" + position + "\"}");
        }

        [Fact]
        public void TreesFindByIdByRowIndexAndParentCollection()
        {
            var tasks = Tasks();
            Assert.Same(tasks[1].Children[1], tasks.FindById("B2"));
            Assert.Null(tasks.FindById("X"));
            Assert.Same(tasks[1].Children, tasks.FindParentCollection(tasks.FindById("B1")));
            // A top-level task's parent collection is the root collection itself.
            Assert.Same(tasks, tasks.FindParentCollection(tasks[2]));

            var resources = Resources();
            // Indexes count rows depth-first, children included: A=0, B=1, B1=2, B2=3, C=4.
            Assert.Equal("B2", resources.FindByIndex(3).Id);
            Assert.Equal("C", resources.FindByIndex(4).Id);
            // An index past the last row gives null.
            Assert.Null(resources.FindByIndex(5));
            Assert.Same(resources[1].Children, resources.FindParentCollection(resources.FindByIndex(2)));
        }

        [Theory]
        [InlineData("A", "C", "before", "B(B1,B2),A,C")]
        [InlineData("A", "C", "after", "B(B1,B2),C,A")]
        [InlineData("C", "A", "after", "A,C,B(B1,B2)")]
        [InlineData("C", "B1", "before", "A,B(C,B1,B2)")]
        [InlineData("A", "C", "child", "B(B1,B2),C(A)")]
        [InlineData("A", "C", "forbidden", "A,B(B1,B2),C")]
        public void GanttRowMoveRearrangesTheTasks(string source, string target, string position, string expected)
        {
            var tasks = Tasks();
            // FromJson reads the request against the live collection, and Move() changes that same
            // collection in place. In the "forbidden" case the tree is left unchanged.
            var args = GanttRowMove.FromJson(Move("{\"id\": \"" + source + "\"}", "{\"id\": \"" + target + "\"}", position), null, tasks);
            args.Move();
            Assert.Equal(expected, Ids(tasks));
        }

        [Theory]
        [InlineData(0, 4, "before", "B(B1,B2),A,C")]
        [InlineData(0, 4, "after", "B(B1,B2),C,A")]
        [InlineData(4, 2, "before", "A,B(C,B1,B2)")]
        [InlineData(0, 4, "child", "B(B1,B2),C(A)")]
        public void SchedulerRowMoveRearrangesTheResources(int source, int target, string position, string expected)
        {
            var resources = Resources();
            // These are the Gantt cases again by index: 0 is A, 4 is C and 2 is B1.
            var args = SchedulerRowMove.FromJson(Move("{\"index\": " + source + "}", "{\"index\": " + target + "}", position), null, resources);
            args.Move();
            Assert.Equal(expected, Ids(resources));
            // Unlike the Gantt path, the Scheduler rejects "forbidden" while parsing, before Move
            // is ever called.
            Assert.Throws<ArgumentException>(() => SchedulerRowMove.FromJson(Move("{\"index\": 0}", "{\"index\": 1}", "forbidden"), null, Resources()));
        }
    }
}
