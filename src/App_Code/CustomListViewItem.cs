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
	}
}
