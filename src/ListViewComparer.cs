using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace AODD {
	/// <summary>
	/// Sorts list rows by the text of one column. Two numbers as the lists write them ("#,##0")
	/// compare by value, anything else ("---", names, "yyyy-MM-dd HH:mm:ss" times) as text.
	/// </summary>
	class ListViewComparer : IComparer {
		private int       column;
		private SortOrder order;

		public ListViewComparer(int column, SortOrder order) {
			this.column = column;
			this.order  = order;
		}

		public int Compare(object x, object y) {
			string a = ((ListViewItem)x).SubItems[column].Text;
			string b = ((ListViewItem)y).SubItems[column].Text;
			long na, nb;
			int result;
			if(long.TryParse(a, NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out na)
			   && long.TryParse(b, NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out nb)) {
				result = na.CompareTo(nb);
			} else {
				result = String.Compare(a, b);
			}
			return order == SortOrder.Descending ? -result : result;
		}
	}
}
