/*
 * Exercises RevitToolBox's room-numbering, room-height, free-number and section-symbol commands
 * against small XML models opened by the RevitHost test host. Each test builds a model string with
 * Model, Room and Line. Start then queues the element picks the command will receive, opens the
 * model and hands the host's UIApplication to the add-in singleton, and the command runs by name.
 * Results are read back from the document as room parameters, groups, text notes and viewports.
 * Message boxes are answered through AddIns.Answer, their text is pulled out by Text, and they are
 * closed so the run can go on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib.Tool;
using JALNENIA.BIM.RevitToolBox;
using RevitHost;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitToolBox's room numbers, room heights and the section symbol, on small models.</summary>
    public class RoomAndSectionSymbolTests
    {
        /// <summary>A model in a new folder: levels 100 (0 ft), 101 (10 ft) and 102 (20 ft), and the given elements.</summary>
        static string Model(string elements, string activeView = null)
        {
            // A new GUID-named temp folder per call keeps every model in its own Rooms.xml.
            string dir = Path.Combine(Path.GetTempPath(), "t9-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Rooms.xml");
            // activeView is written only when given: the room-number and height tests open with
            // none, the free-number tests on plan 400 and the section test on sheet 300.
            File.WriteAllText(path, "<model title=\"Rooms\"" + (activeView == null ? "" : " activeView=\"" + activeView + "\"") + ">" +
                "<element id=\"100\" class=\"Level\" name=\"Level 1\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"0\"/></element>" +
                "<element id=\"101\" class=\"Level\" name=\"Level 2\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"10\"/></element>" +
                "<element id=\"102\" class=\"Level\" name=\"Level 3\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"20\"/></element>" +
                elements + "</model>");
            return path;
        }

        /// <summary>
        /// Every segment lies at z = 0; Room chains four of them counterclockwise, (x,y) → (x+10,y)
        /// → (x+10,y+10) → (x,y+10) → back, so each room's boundary is closed.
        /// </summary>
        static string Line(double x0, double y0, double x1, double y1) =>
            "<curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 + "\" z0=\"0\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"0\"/>";

        /// <summary>A square room of side 10 ft with its corner at (x, y) on level 1.</summary>
        static string Room(int id, string name, string number, double x, double y) =>
            "<element id=\"" + id + "\" class=\"Room\" level=\"100\"><loop>" + Line(x, y, x + 10, y) + Line(x + 10, y, x + 10, y + 10) +
            Line(x + 10, y + 10, x, y + 10) + Line(x, y + 10, x, y) + "</loop>" +
            "<param name=\"Name\" bip=\"ROOM_NAME\" type=\"String\" value=\"" + name + "\"/>" +
            "<param name=\"Number\" bip=\"ROOM_NUMBER\" type=\"String\" value=\"" + number + "\"/>" +
            "<param name=\"Level\" bip=\"ROOM_LEVEL_ID\" type=\"ElementId\" value=\"100\"/>" +
            "<param name=\"Upper Limit\" bip=\"ROOM_UPPER_LEVEL\" type=\"ElementId\" value=\"101\"/>" +
            "<param name=\"Limit Offset\" bip=\"ROOM_UPPER_OFFSET\" type=\"Double\" value=\"0\"/>" +
            "<param name=\"Base Offset\" bip=\"ROOM_LOWER_OFFSET\" type=\"Double\" value=\"0\"/></element>";

        /// <summary>The text of a message box.</summary>
        static string Text(Form box) =>
            box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string;

        static Host Start(string model, params int[] picks)
        {
            // The queue is static, so it is emptied first: picks an earlier test left unused would
            // otherwise reach this command ahead of its own.
            PickQueue.Clear();
            foreach (int id in picks) PickQueue.Enqueue(new ElementId(id));
            Host host = AddIns.Start(model);
            // Hands the host's UIApplication to the add-in singleton, so toolbox code going
            // through SingletonToolForAddIn works on the model just opened.
            SingletonToolForAddIn.ModExFunc.SgtUiapp = host.UIApplication;
            return host;
        }

        static string Number(Document doc, int id) => doc.GetElement(new ElementId(id)).get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString();

        [Fact]
        public void RoomNumberRenumbersTheRoomsNamedNameByYThenX()
        {
            // Rooms 11 at (0,0) and 10 at (20,0) tie on Y, so X puts 11 first and 10 second; 12 at
            // Y 20 is third. Room 13 at Y −20 would come first but is named Office, so it takes no
            // counter; room 11's lowercase name still matches.
            var host = Start(Model(Room(10, "Name", "101", 20, 0) + Room(11, "name", "7", 0, 0) + Room(12, "Name", "15", 0, 20) +
                                   Room(13, "Office", "301", 0, -20)));
            Assert.True(Result.Succeeded == host.Run("CommandRoomNumber"), host.Out.ToString());
            Document doc = host.Document();
            // Lowest Y first, then lowest X; the counter is padded to the width of the room's own number.
            Assert.Equal("No-1", Number(doc, 11));
            // Counter 2 padded to the three digits of "101" gives 002; room 11's one-digit "7"
            // leaves counter 1 unpadded, and "15" pads 3 to 03.
            Assert.Equal("No-002", Number(doc, 10));
            Assert.Equal("No-03", Number(doc, 12));
            Assert.Equal("301", Number(doc, 13));
        }

        [Fact]
        public void RoomNumberLeavesOutRoomsWithoutAreaAndAreas()
        {
            // Room 14 is named "Name" but has no boundary (no area); 15 is an area of an area plan.
            var host = Start(Model(Room(10, "Name", "101", 0, 0) +
                                   "<element id=\"14\" class=\"Room\" level=\"100\"><param name=\"Name\" bip=\"ROOM_NAME\" type=\"String\" value=\"Name\"/>" +
                                   "<param name=\"Number\" bip=\"ROOM_NUMBER\" type=\"String\" value=\"55\"/></element>" +
                                   Room(15, "Name", "A1", 0, 20).Replace("class=\"Room\"", "class=\"Area\"")));
            Assert.True(Result.Succeeded == host.Run("CommandRoomNumber"), host.Out.ToString());
            // Room 10 is the only room counted: counter 1 padded to the width of "101" gives
            // No-001, while the boundless room 14 keeps its 55.
            Assert.Equal("No-001", Number(host.Document(), 10));
            Assert.Equal("55", Number(host.Document(), 14));
        }

        [Fact]
        public void AdjustRoomHeightSetsThePickedRoomsLimitsWhenItsWindowCloses()
        {
            // Only rooms 10 and 11 are picked, so room 12 shows that an unpicked room keeps its
            // upper level.
            var host = Start(Model(Room(10, "A", "1", 0, 0) + Room(11, "B", "2", 20, 0) + Room(12, "C", "3", 40, 0)), 10, 11);
            Assert.Equal(Result.Succeeded, host.Run("CommandAdjustRoomHeight"));
            // Succeeded comes back while the window is still open, so the form is looked up among
            // the open forms.
            var form = Application.OpenForms.OfType<FormAdjustRoomHeight>().Single();
            var levels = (ComboBox)form.Controls.Find("cmbUpperLimit", true)[0];
            // Only the levels above the rooms' level are offered, lowest first.
            Assert.Equal(new[] { "Level 2", "Level 3" }, levels.Items.Cast<string>());
            levels.SelectedIndex = 1;
            // Offsets are typed in millimetres and stored in feet: 600 / 304.8 ≈ 1.9685 ft for the
            // limit offset and 300 / 304.8 ≈ 0.9843 ft for the base offset.
            form.Controls.Find("tbHeightOffset", true)[0].Text = "600";
            form.Controls.Find("tbDownOffset", true)[0].Text = "300";
            form.Close();
            // The limits are read only after Close and an Idle pass of the host.
            host.Idle();
            Document doc = host.Document();
            foreach (int id in new[] { 10, 11 })
            {
                Element room = doc.GetElement(new ElementId(id));
                Assert.Equal(102, room.get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL).AsElementId().IntegerValue);
                Assert.Equal(600 / 304.8, room.get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET).AsDouble(), 6);
                Assert.Equal(300 / 304.8, room.get_Parameter(BuiltInParameter.ROOM_LOWER_OFFSET).AsDouble(), 6);
            }
            Assert.Equal(101, doc.GetElement(new ElementId(12)).get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL).AsElementId().IntegerValue);
        }

        [Fact]
        public void AdjustRoomHeightStopsAtAPickThatIsNoRoom()
        {
            var host = Start(Model(Room(10, "A", "1", 0, 0)), 10, 100);
            string text = null;
            // The handler answers the next form shown, the message box, by saving its text and
            // closing it so the command can return.
            AddIns.Answer<Form>(f => { text = Text(f); f.Close(); });
            Assert.Equal(Result.Cancelled, host.Run("CommandAdjustRoomHeight"));
            Assert.Contains("请选择房间图元", text);
            Assert.Empty(Application.OpenForms.OfType<FormAdjustRoomHeight>());
        }

        /// <summary>
        /// Plan view 400 on level 1 and text note type 500; the free-number tests open with view
        /// 400 active.
        /// </summary>
        const string Plan = "<element id=\"400\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/><element id=\"500\" class=\"TextNoteType\" name=\"3.5mm\"/>";

        [Fact]
        public void FreeNumberPutsTheRoomsNumberAtItsCentreAndMovesItToTheNextRoom()
        {
            var host = Start(Model(Plan + Room(10, "A", "101", 0, 0) + Room(11, "B", "102", 20, 0), "400"));
            PickQueue.Enqueue(new ElementId(10), new XYZ(5, 5, 0));
            Assert.Equal(Result.Succeeded, host.Run("CommandFreeNumber"));
            Document doc = host.Document();
            Group group = new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>().Single();
            Assert.Equal("FreeNumberDetail", group.GroupType.Name);
            Assert.Equal(400, group.OwnerViewId.IntegerValue);
            var note = (TextNote)doc.GetElement(group.GetMemberIds().Single());
            // The centre of the room's extents, halfway up between its level and its upper limit.
            Assert.Equal("101", note.Text);
            // Room 10's extents run 0 to 10 in X and Y, so the centre is (5,5); its level sits at
            // 0 ft and its upper limit, Level 2, at 10 ft with zero offsets, so Z is 5.
            Assert.True(note.Coord.IsAlmostEqualTo(new XYZ(5, 5, 5)));
            Assert.Equal(new[] { group.Id }, host.UIApplication.ActiveUIDocument.Selection.GetElementIds());

            // Picking the next room moves the same group there.
            PickQueue.Enqueue(new ElementId(11), new XYZ(25, 5, 0));
            Assert.Equal(Result.Succeeded, host.Run("CommandFreeNumber"));
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Group)));
            // Room 11 spans X 20 to 30, so the same note moves to (25,5,5).
            Assert.True(note.Coord.IsAlmostEqualTo(new XYZ(25, 5, 5)));
            // A point off the room's centre finds the room it lies in; a point in no room finds none: the command fails.
            PickQueue.Enqueue(new ElementId(10), new XYZ(2, 7, 0));
            Assert.Equal(Result.Succeeded, host.Run("CommandFreeNumber"));
            // The point (2,7) lies inside room 10, so the note returns to that room's centre, not
            // to the point.
            Assert.True(note.Coord.IsAlmostEqualTo(new XYZ(5, 5, 5)));
            PickQueue.Enqueue(new ElementId(11), new XYZ(15, 5, 0));
            // X 15 falls in the gap between room 10 (ending at 10) and room 11 (starting at 20),
            // so the queued element id 11 does not save the pick.
            Assert.Equal(Result.Failed, host.Run("CommandFreeNumber"));
        }

        [Fact]
        public void FreeNumberFormPreviewsAndIncreasesTheNumbersAndListsTheTagTypes()
        {
            var host = Start(Model(Plan + "<element id=\"600\" class=\"Family\" name=\"Room Tag\" category=\"OST_RoomTags\"/>" +
                                   "<element id=\"601\" class=\"RoomTagType\" name=\"Number\" familyId=\"600\" category=\"OST_RoomTags\"/>", "400"));
            // The form is made and shown directly, without the command, so its number fields and
            // tag-type loader can be driven on their own.
            using (var f = new FreeNumberForm())
            {
                f.Show();
                f.Controls.Find("txtStatNo", true)[0].Text = "A-98";
                f.Controls.Find("txtPrefix", true)[0].Text = "B";
                // Five numbers from the start, keeping the width of its digits; the prefix goes before them.
                Assert.Equal("BA-98\r\nA-99\r\nA-100\r\nA-101\r\nA-102", f.Controls.Find("lbResultText", true)[0].Text);
                f.NumberIncrease();
                Assert.Equal("A-99", f.GetNextNumber());
                Assert.Equal("BA-99", f.RoomNo);
                // The tag types under the heading ALL, by family and type; the selected one is the form's tag type.
                var data = new ExternalCommandData { Application = host.UIApplication, View = host.Document().ActiveView };
                f.TypeLoader.InitCmdData(data, "", new ElementSet(), BuiltInCategory.OST_RoomTags, "Room Tag");
                var combo = (ComboBox)f.TypeLoader.Controls.Find("gcmbSymbol", true)[0];
                Assert.Equal(new[] { "ALL", "Room Tag:Number" }, combo.Items.Cast<object>().Select(i => i.ToString()));
                combo.SelectedIndex = 1;
                Assert.Equal("Number", f.TagType.Name);
                f.Close();
            }
        }

        [Fact]
        public void RoomNumbersKeepTheirDigitsWidthAndOthersStayAsTheyAre()
        {
            // Adding 3 to B-007 keeps the three-digit width; adding 1 to 99 grows past its two
            // digits to 100. Text with no digits resolves to null, and Convert leaves it as it is.
            Assert.Equal("B-010", new RoomNumber(new RoomNumber("B-007"), 3).No);
            Assert.Equal("100", new RoomNumber(new RoomNumber("99"), 1).No);
            Assert.Null(NumberStringHelper.Resolve("走廊"));
            Assert.Equal("走廊", NumberManager.Convert("走廊", NumberRule.SelectedRoomTags));
        }

        /// <summary>The project's view types: two section ones and one detail one; sheet A101.</summary>
        const string Sheet = "<element id=\"200\" class=\"ViewFamilyType\" name=\"Detail View\" viewFamily=\"Detail\"/>" +
                             "<element id=\"201\" class=\"ViewFamilyType\" name=\"Building Section\" viewFamily=\"Section\"/>" +
                             "<element id=\"202\" class=\"ViewFamilyType\" name=\"Wall Section\" viewFamily=\"Section\"/>" +
                             "<element id=\"300\" class=\"ViewSheet\" name=\"A101\"/>";

        [Fact]
        public void SectionSymbolPlacesADetailViewNamedAfterTheSheetOnIt()
        {
            var host = Start(Model(Sheet, "300"));
            var command = new DrawSectionSymbol();
            // uiDoc is set by reflection because the test calls the command's methods without
            // running the command.
            typeof(DrawSectionSymbol).GetField("uiDoc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(command, host.UIApplication.ActiveUIDocument);
            // The active sheet has no detail view of its name yet.
            using (new Person())
                Assert.True(command.CheckIsRepetitive("A101"));
            ViewSection view = command.CreateViewSection("A101");
            Document doc = host.Document();
            // Made with the detail view type, not one of the section types.
            Assert.Equal(ViewType.Detail, view.ViewType);
            // 200 is the only Detail view family type in Sheet; 201 and 202 are the section types
            // the view must not take.
            Assert.Equal(200, view.GetTypeId().IntegerValue);
            Assert.Equal("A101", view.Name);
            Viewport port = new FilteredElementCollector(doc).OfClass(typeof(Viewport)).Cast<Viewport>().Single();
            Assert.Equal(300, port.SheetId.IntegerValue);
            Assert.Equal(view.Id, port.ViewId);
            // A detail view of that name exists now: the check refuses to make it again, with a message.
            string text = null;
            // The refusal raises a message box; the handler keeps its text and closes it.
            AddIns.Answer<Form>(f => { text = Text(f); f.Close(); });
            Assert.False(command.CheckIsRepetitive("A101"));
            Assert.Contains("不能重复创建", text);
        }
    }
}
