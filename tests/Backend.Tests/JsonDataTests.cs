/*
 * Checks the JSON reader and writer that the callbacks rest on, then the pieces built on it. The
 * tests parse literal text or build an instance and assert how missing keys, JSON nulls, casts,
 * arrays and round trips through SimpleJsonSerializer behave. They end with the event and argument
 * types, the enum parsers and DataItemWrapper.
 */
using System;
using System.Data;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Gantt;
using DayPilot.Web.Mvc.Events;
using DayPilot.Web.Mvc.Events.Common;
using DayPilot.Web.Mvc.Json;
using Xunit;

namespace Backend.Tests
{
    public class JsonDataTests
    {
        [Fact]
        public void MissingKeyIsNullAndJsonNullIsNullValue()
        {
            var json = JsonData.Parse("{\"a\": null, \"n\": 5, \"s\": \"x\"}");
            // An absent key gives a C# null, while a JSON null gives an instance whose IsNull is
            // true; cast to string, both read as null.
            Assert.Null(json["missing"]);
            Assert.NotNull(json["a"]);
            Assert.True(json["a"].IsNull);
            Assert.Null((string)json["a"]);
            Assert.Null((string)json["missing"]);
            Assert.False(json["n"].IsNull);
        }

        [Fact]
        public void CastsReadStringsNumbersDatesAndBooleans()
        {
            var json = JsonData.Parse("{\"n\": 42, \"s\": \"text\", \"d\": \"2024-03-05T08:30:00\", \"b\": true, \"f\": 1.5}");
            // Cast to string, a number gives its written text and a date string comes back exactly
            // as sent, though the same date parses when cast to DateTime.
            Assert.Equal("42", (string)json["n"]);
            Assert.Equal("1.5", (string)json["f"]);
            Assert.Equal("text", (string)json["s"]);
            Assert.Equal(42, (int)json["n"]);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), (DateTime)json["d"]);
            Assert.Equal("2024-03-05T08:30:00", (string)json["d"]);
            Assert.True((bool)json["b"]);
            // A DateTime cast has no null to fall back on, so an absent key throws
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => (DateTime)json["missing"]);
        }

        [Fact]
        public void SettingAKeyOnANewInstanceMakesAnObjectThatReadsBack()
        {
            var json = new JsonData();
            // Setting a key on a fresh instance makes it an object, which must serialize and parse
            // back to the same values.
            json["id"] = "1";
            json["count"] = 3;
            json["ok"] = false;
            json["none"] = (string)null;
            var text = SimpleJsonSerializer.Serialize(json);
            var back = JsonData.Parse(text);
            Assert.Equal("1", (string)back["id"]);
            Assert.Equal(3, (int)back["count"]);
            Assert.False((bool)back["ok"]);
            // The null written through a string cast comes back as a JSON null and still counts
            // among the four keys.
            Assert.True(back["none"].IsNull);
            Assert.Equal(4, back.Keys.Count);
        }

        [Fact]
        public void ArraysEnumerateTheirItems()
        {
            var json = JsonData.Parse("[{\"a\": 1}, {\"a\": 2}]");
            Assert.True(json.IsArray);
            Assert.Equal(2, json.Count);
            var sum = 0;
            // Enumerating an array yields each item as JsonData, so the values 1 and 2 sum to 3.
            foreach (JsonData item in json)
            {
                sum += (int)item["a"];
            }
            Assert.Equal(3, sum);
            Assert.Equal(2, (int)json[1]["a"]);
        }
    
        [Fact]
        public void EventInfoAndEventDataReadWhatTheBrowserSendsAndWriteItBack()
        {
            var json = JsonData.Parse("{\"id\": \"7\", \"start\": \"2024-03-05T08:00:00\", \"end\": \"2024-03-05T09:30:00\", \"text\": \"Call\", \"resource\": \"r1\", \"isAllDay\": false, \"tag\": {\"type\": \"urgent\"}, \"recurrentMasterId\": \"3\"}");
            // The posted resource key lands in ResourceId, and the tag object stays readable by
            // key.
            var info = EventInfo.FromJson(json);
            Assert.Equal("7", info.Id);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 30, 0), info.End);
            Assert.Equal("r1", info.ResourceId);
            Assert.Equal("urgent", info.Tag["type"]);

            // Passing the result of ToJson through the serializer and parsing it again must give
            // back the same start, text, tag and recurrentMasterId.
            var back = EventInfo.FromJson(JsonData.Parse(SimpleJsonSerializer.Serialize(info.ToJson())));
            Assert.Equal(info.Start, back.Start);
            Assert.Equal("Call", back.Text);
            Assert.Equal("urgent", back.Tag["type"]);
            Assert.Equal("3", back.RecurrentMasterId);

            var data = EventData.FromJson(json);
            Assert.Equal("r1", data.Resource);
            // With a recurrentMasterId present, the event counts as a recurrence exception;
            // without one, RecurrentMasterId stays null.
            Assert.True(data.RecurrentException);
            Assert.Null(EventData.FromJson(JsonData.Parse("{\"id\": \"1\", \"start\": \"2024-03-05T08:00:00\", \"end\": \"2024-03-05T09:00:00\"}")).RecurrentMasterId);
        }

        [Fact]
        public void PublicPiecesParseTheirInput()
        {
            // The range and resource come from the nested selection object, and the command comes
            // from the top level.
            var range = DayPilot.Web.Mvc.Events.Scheduler.TimeRangeMenuClickArgs.FromJson(JsonData.Parse("{\"selection\": {\"start\": \"2024-03-05T08:00:00\", \"end\": \"2024-03-05T10:00:00\", \"resource\": \"r2\"}, \"command\": \"book\"}"), null);
            Assert.Equal("r2", range.Resource);
            Assert.Equal("book", range.Command);
            var add = new DayPilot.Web.Mvc.Events.Scheduler.EventAddArgs(JsonData.Parse("{\"e\": {\"id\": \"1\", \"start\": \"2024-03-05T08:00:00\", \"end\": \"2024-03-05T09:00:00\"}}"), JsonData.Parse("5"));
            Assert.Equal("1", add.Event.Id);
            Assert.Equal(5, (int)add.Data);

            // Lower-case names parse to their members, but LinkTypeParser throws ArgumentException
            // for the hyphenated spelling.
            Assert.Equal(EventSource.Notify, EventSourceParser.Parse("notify"));
            Assert.Equal(LinkType.FinishToStart, LinkTypeParser.Parse("FinishToStart"));
            Assert.Equal(TaskGroupMode.Manual, TaskGroupModeParser.Parse("manual"));
            Assert.Throws<ArgumentException>(() => LinkTypeParser.Parse("finish-to-start"));

            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("Room");
            // DataItemWrapper reads a field by name from a DataRow column and from a plain
            // object's property alike.
            Assert.Equal("Room", new DataItemWrapper(table.Rows[0])["Name"]);
            Assert.Equal("Room", new DataItemWrapper(new { Name = "Room" })["Name"]);
        }
    }
}
