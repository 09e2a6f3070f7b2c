/*
 * Drives the screens for the Acod, Ecod and Fcod books and for contragents through their private
 * fields and protected handlers. Reflection stands in for real mouse input. ListSortJump is the
 * shared check: it counts rows, clicks a column header twice expecting ascending then descending
 * order, then types into the filter box and expects the current row to jump to a match. Tests seed
 * rows through the managers or a database session. They then choose, search, page, create, edit or
 * delete, and read results back from the grid and the list actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Grain.action;
using JalvaTor.Grain.Forms.events;
using JalvaTor.Grain.Forms.reference;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.models;
using Xunit;

namespace JalvaTor.Grain.Tests
{
    /// <summary>The reference books worked through their screens.</summary>
    [Collection("db")]
    public class ReferenceScreenTests
    {
        private readonly Database db;

        public ReferenceScreenTests(Database db)
        {
            this.db = db;
            // The four tables are emptied before each test, since every test seeds its own rows.
            db.Clear("Contragent", "Acod", "Ecod", "Fcod");
            Ui.Init();
        }

        private static T Get<T>(Form form, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, so
            // the call throws NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Calls a protected On... method, as the control does on a click.</summary>
        private static void Raise(object control, string method, EventArgs e)
        {
            // The parameter type comes from e's runtime type, so the overload taking exactly that
            // argument class is found and invoked.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static void Click(Form form, string name)
        {
            object item = Get<object>(form, name);
            // Button and ToolStripItem share no base class declaring PerformClick, so each is cast
            // to its own type.
            if (item is Button) ((Button)item).PerformClick(); else ((ToolStripItem)item).PerformClick();
        }

        private static void Select(DataGridView grid, int row)
        {
            // Setting CurrentCell in the title column moves the current row that choose, edit and
            // delete act on.
            grid.CurrentCell = grid[grid.Columns["ColumnTitle"].Index, row];
        }

        private static List<string> Column(DataGridView grid, string column)
        {
            // Value.ToString throws on an empty cell, so only columns filled in every row can be
            // read this way.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToList();
        }

        /// <summary>Checks the rows listed, sorts by the column both ways, jumps to a row by typed text.</summary>
        private static DataGridView ListSortJump(Form form, string grid, string column, string[] sorted, string typed, string found)
        {
            DataGridView g = Get<DataGridView>(form, grid);
            Assert.Equal(sorted.Length, g.Rows.Count);
            int idx = g.Columns[column].Index;
            // Row index -1 marks a header click. The same arguments are raised twice, and the
            // second click reverses the order.
            DataGridViewCellMouseEventArgs header = new DataGridViewCellMouseEventArgs(idx, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Raise(g, "OnColumnHeaderMouseClick", header);
            Assert.Equal(sorted, Column(g, column));
            Raise(g, "OnColumnHeaderMouseClick", header);
            Assert.Equal(Enumerable.Reverse(sorted), Column(g, column));
            // The current cell is put in the checked column at the top row, since the jump
            // searches along the current cell's column.
            g.CurrentCell = g[idx, 0];
            Get<TextBox>(form, "tbFilter").Text = typed;
            // Only the text is set, with no key press, and the current row is expected to follow.
            Assert.Equal(found, g.CurrentRow.Cells[column].Value.ToString());
            return g;
        }

        [Fact]
        public void CountriesListSortJumpAndChoose()
        {
            CodAManager.Instance.InsertNewData(new List<Acod> { new Acod { Code = "RU", Title = "Россия" }, new Acod { Code = "BY", Title = "Беларусь" }, new Acod { Code = "KZ", Title = "Казахстан" } });
            using (FrmAcod form = new FrmAcod())
            {
                Acod chosen = null;
                form.ChooseModel += (s, e) => chosen = e.ChoosenModel;
                form.Show();
                // Typing kz lands on KZ, so the jump ignores case.
                ListSortJump(form, "dgvAcod", "ColumnCode", new[] { "BY", "KZ", "RU" }, "kz", "KZ");
                Click(form, "btnChoose");
                Assert.Equal("Казахстан", chosen.Title);
            }
        }

        [Fact]
        public void PackageKindsSortJumpSearchAndChoose()
        {
            CodEManager.Instance.InsertNewData(new List<Ecod> { new Ecod("мешок") { Code = 12 }, new Ecod("ящик") { Code = 30 }, new Ecod("мешок бумажный") { Code = 21 } });
            using (Form owner = new Form())
            using (FrmEcod form = new FrmEcod((uint)FormMode.ListMode) { Owner = owner })
            {
                Ecod chosen = null;
                form.ChooseModel += (s, e) => chosen = e.ChoosenModel;
                form.Show();
                // Codes are numbers: the jump compares their text.
                DataGridView g = ListSortJump(form, "dgvEcod", "ColumnCode", new[] { "12", "21", "30" }, "2", "21");
                Get<RichTextBox>(form, "tbSearch").Text = "мешок";
                Click(form, "btnSearch");
                // The search keeps the two titles containing мешок and drops ящик.
                Assert.Equal(new[] { "мешок бумажный", "мешок" }, Column(g, "ColumnTitle"));
                // Row 1 holds the plain title, so choosing it returns that record.
                Select(g, 1);
                Click(form, "btnChoose");
                Assert.Equal("мешок", chosen.Title);
            }
        }

        [Fact]
        public void PackageKindDeletedInIndependentMode()
        {
            CodEManager.Instance.InsertNewData(new List<Ecod> { new Ecod("мешок"), new Ecod("ящик") });
            using (FrmEcod form = new FrmEcod((uint)FormMode.IndependentMode))
            {
                form.Show();
                // Independent mode hides the choose button.
                Assert.False(Get<Button>(form, "btnChoose").Visible);
                DataGridView g = Get<DataGridView>(form, "dgvEcod");
                Select(g, 1);
                // Row 0's title is read before the delete, so the check does not depend on the
                // listed order.
                string kept = g.Rows[0].Cells["ColumnTitle"].Value.ToString();
                Click(form, "btnDelete");
                Assert.Equal(new[] { kept }, Column(g, "ColumnTitle"));
            }
        }

        [Fact]
        public void ServiceMarksListSortJumpAndChoose()
        {
            // Each string splits on spaces into code, description and type. The double space in E
            // 2 leaves an empty description, stored as null. D has type 1, so the type 2 screen
            // lists A, B, C and E only.
            CodFManager.Instance.InsertNewData(new[] { "B вторая 2", "A первая 2", "C третья 2", "D иная 1", "E  2" }
                .Select(x => x.Split(' ')).Select(x => new Fcod { Code = x[0], Description = x[1] == "" ? null : x[1], Type = uint.Parse(x[2]) }).ToList());
            using (FrmChooseFcod form = new FrmChooseFcod(2))
            {
                Fcod chosen = null;
                form.ChooseModel += (s, e) => chosen = e.ChoosenModel;
                form.Show();
                Assert.Equal("Служебные отметки", form.Text);
                DataGridView g = ListSortJump(form, "dgvFcod", "ColumnCode", new[] { "A", "B", "C", "E" }, "b", "B");
                // a jump along the descriptions, one of them empty
                g.CurrentCell = g["ColumnDesc", 0];
                Get<TextBox>(form, "tbFilter").Text = "втор";
                Assert.Equal("B", g.CurrentRow.Cells["ColumnCode"].Value);
                // a header's double-click (row -1, which .NET reports and Mono's grid does not) chooses nothing
                form.GetType().GetMethod("dgvFcod_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { g, new DataGridViewCellEventArgs(g.Columns["ColumnCode"].Index, -1) });
                Assert.Null(chosen);
                // The current row is still B from the description jump, so choosing returns its
                // description.
                Click(form, "btnChoose");
                Assert.Equal("вторая", chosen.Description);
            }
        }

        private static void Search(Form form, string text)
        {
            // On the contragent screen the search box is a RichTextBox named filterInfo.
            Get<RichTextBox>(form, "filterInfo").Text = text;
            Click(form, "btnSearch");
        }

        [Fact]
        public void RecipientsSortJumpSearchAfterNothingFoundAndChoose()
        {
            db.Execute(s =>
            {
                // Three contragents have type 1 and one has type 0; the screen opened with type 1
                // must list only the three.
                foreach (string title in new[] { "Buyer Ltd", "Alpha AG", "Zeta AG" }) s.Save(new Contragent(1) { Title = title });
                s.Save(new Contragent(0) { Title = "Seller Ltd" });
            });
            using (FrmContragents form = new FrmContragents((uint)FormMode.ListMode, 1))
            {
                Contragent chosen = null;
                form.ChooseModel += (s, e) => chosen = e.ChoosenModel;
                form.Show();
                DataGridView g = ListSortJump(form, "dgvContragents", "ColumnTitle", new[] { "Alpha AG", "Buyer Ltd", "Zeta AG" }, "b", "Buyer Ltd");
                // A search that finds nothing empties the grid, and the next search still works.
                // Only Buyer Ltd matches Ltd among type 1, since Seller Ltd is type 0.
                Search(form, "nothing");
                Assert.Equal(0, g.Rows.Count);
                Search(form, "Ltd");
                Assert.Equal(new[] { "Buyer Ltd" }, Column(g, "ColumnTitle"));
                Click(form, "btnChoose");
                Assert.Equal("Buyer Ltd", chosen.Title);
            }
        }

        [Fact]
        public void SendersPageThroughMoreRowsThanOnePage()
        {
            // 1005 senders fill one page of 1000 and leave 5 for the second.
            db.Execute(s => { for (int i = 0; i < 1005; i++) s.Save(new Contragent(0) { Title = "Отправитель " + i }); });
            using (FrmContragents form = new FrmContragents((uint)FormMode.IndependentMode, 0))
            {
                form.Show();
                DataGridView g = Get<DataGridView>(form, "dgvContragents");
                Assert.Equal(1000, g.Rows.Count);
                Assert.Equal("1 .. 1000 из 1005", Get<Label>(form, "lbPagesInfo").Text);
                // The left block shows one entry per page, 001 and 002.
                Assert.Equal(new[] { "001", "002" }, Get<TableLayoutPanel>(form, "tlpLeftBlock").Controls.Cast<Control>().Select(c => c.Text));
                Select(g, 500);
                LinkLabel next = Get<LinkLabel>(form, "linkNextPage");
                // The link's protected OnLinkClicked is raised with its first link, as a click
                // would.
                Raise(next, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(next.Links[0]));
                Assert.Equal(5, g.Rows.Count);
                Assert.Equal("1001 .. 1005 из 1005", Get<Label>(form, "lbPagesInfo").Text);
                // On the last page the next-page link is disabled.
                Assert.False(next.Enabled);
            }
        }

        private static void Save(Form form, string title)
        {
            Get<TextBox>(form, "tbTitle").Text = title;
            Click(form, "btnSave");
        }

        [Fact]
        public void SenderCreatedEditedAndDeleted()
        {
            using (FrmContragents form = new FrmContragents((uint)FormMode.IndependentMode, 0))
            {
                form.Show();
                DataGridView g = Get<DataGridView>(form, "dgvContragents");
                // btnNew opens a dialog, which Ui.Run hands to Save to type the title and save it.
                Ui.Run(() => Click(form, "btnNew"), d => Save(d, "ООО Зерно"));
                Assert.Equal(new[] { "ООО Зерно" }, Column(g, "ColumnTitle"));
                Select(g, 0);
                Ui.Run(() => Click(form, "btnEdit"), d => Save(d, "ООО Зерно-2"));
                Contragent saved = Assert.Single(new ContragentListAction().List);
                // The edit keeps type 0 from the screen and changes the single stored record
                // instead of adding one.
                Assert.Equal(new object[] { "ООО Зерно-2", 0u }, new object[] { saved.Title, saved.Type });
                Assert.Equal(new[] { "ООО Зерно-2" }, Column(g, "ColumnTitle"));
                Select(g, 0);
                Click(form, "btnDelete");
                Assert.Equal(0, g.Rows.Count);
            }
        }

        private static List<string> SaveNew(uint type, string title)
        {
            // The editor gets a new Contragent of the given type, and type is also passed as the
            // form's own argument.
            using (FrmContragent form = new FrmContragent(new Contragent(type), type))
            {
                form.Show();
                return Ui.Run(() => Save(form, title));
            }
        }

        [Fact]
        public void ATitleIsRefusedWhenBlankOrTakenWithinItsType()
        {
            // A blank title gives one dialog. A title is accepted once per type, and a repeat
            // within type 1 is refused as existing, leaving two records.
            Assert.Single(SaveNew(0, "  "));
            Assert.Empty(SaveNew(0, "ООО Зерно"));
            Assert.Empty(SaveNew(1, "ООО Зерно"));
            Assert.Contains("Такой элемент справочника уже существует", Assert.Single(SaveNew(1, "ООО Зерно")));
            Assert.Equal(2, new ContragentListAction().List.Count);
        }
    }
}
