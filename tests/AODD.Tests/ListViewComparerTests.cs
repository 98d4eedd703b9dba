/*
 * Checks that ListViewComparer sorts a column by numeric value when its text is a number,
 * thousands separators included, and compares everything else as text. Each row keeps the tested
 * value in column 2 and "name " plus that value in column 0.
 */
using System.Windows.Forms;
using Xunit;

namespace AODD.Tests {
	public class ListViewComparerTests {
		/// <summary>
		/// The view sits on a shown form so that it has a handle and really sorts.
		/// </summary>
		private static ListView list(params string[] values) {
			Form form = new Form();
			ListView view = new ListView();
			form.Controls.Add(view);
			form.Show();
			foreach(string value in values) {
				view.Items.Add(new ListViewItem(new string[] { "name " + value, "0", value }));
			}
			return view;
		}

		[Fact]
		public void NumbersSortByValueAndTheRestAsText() {
			ListView view = list("579", "50", "---", "1,200", "300");
			view.ListViewItemSorter = new ListViewComparer(2, SortOrder.Descending);
			view.Sort();
			// By value, "1,200" ranks above "579". The non-numeric "---" sorts below every number
			// descending and comes first ascending.
			Assert.Equal(new[] { "1,200", "579", "300", "50", "---" }, Gui.Column(view, 2));
			view.ListViewItemSorter = new ListViewComparer(2, SortOrder.Ascending);
			view.Sort();
			Assert.Equal(new[] { "---", "50", "300", "579", "1,200" }, Gui.Column(view, 2));
		}

		[Fact]
		public void NamesAndKillTimesSortAsText() {
			ListView view = list("2200-01-01 00:00:00", "2026-12-13 09:05:00", "2026-12-13 10:00:00");
			view.ListViewItemSorter = new ListViewComparer(2, SortOrder.Ascending);
			view.Sort();
			// Timestamps in year-month-day form sort by time when compared as text.
			Assert.Equal(new[] { "2026-12-13 09:05:00", "2026-12-13 10:00:00", "2200-01-01 00:00:00" }, Gui.Column(view, 2));
			view.ListViewItemSorter = new ListViewComparer(0, SortOrder.Descending);
			view.Sort();
			// Compared as text, "name 22…" beats "name 20…" because "2" follows "0" at the sixth
			// character.
			Assert.Equal("name 2200-01-01 00:00:00", view.Items[0].Text);
		}
	}
}
