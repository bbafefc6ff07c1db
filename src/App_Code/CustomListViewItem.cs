using System.Windows.Forms;
using System.Collections.Generic;

namespace MyVocabulary.App_Code {
	public class CustomListViewItem : ListViewItem {
			protected Dictionary<string, object> additionalInfo;
			/// <summary>
			/// The dictionary is created on first read, so callers never get null unless null was
			/// assigned through the setter.
			/// </summary>
			public Dictionary<string, object> AdditionalInfo { get { if (additionalInfo == null) additionalInfo = new Dictionary<string, object>(); return additionalInfo; } set { additionalInfo = value; } }

			public CustomListViewItem() : base() { }
			public CustomListViewItem(string text) : base(text) { }
			public CustomListViewItem(string[] items) : base(items) { }

			/// <summary>
			/// A copy with the same columns; the caller hands over AdditionalInfo. ListViewItem.Clone
			/// returns a plain ListViewItem under Mono.
			/// </summary>
			public override object Clone() {
				string[] columns = new string[SubItems.Count];
				for (int i = 0; i < columns.Length; i++)
					columns[i] = SubItems[i].Text;
				return new CustomListViewItem(columns);
			}
	}
}
