/*
 * Shows a vocabulary XML file as an editable two-column word list and saves it back. The
 * constructor runs LoadFile, which reads each VocabularyWord element into a list item whose
 * AdditionalInfo holds the full VocabularyWord object. Add, edit, delete and drag-and-drop
 * reordering change the items and set hasDataChanges. Saving rebuilds the XML from the items in
 * list order, and exporting writes them as an HTML table or plain text. Reload and window closing
 * ask for confirmation while hasDataChanges is set, and the test window receives the same
 * VocabularyWord objects the list holds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.ComponentModel;
using MyVocabulary.App_Code;
using MyVocabulary.Popup;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Web;

namespace MyVocabulary
{
    public class Vocabulary : Form
    {
        /// <summary>
        /// User-facing texts; the ones with {0} are filled through string.Format with an exception
        /// message or the file name.
        /// </summary>
        protected static class FormMessages
        {
            public const string FormTitle = "Vocabulary File - {0}";
            public const string ErrorMessageTitle = "Error";
            public const string FileNotFound = "The vocabulary file could not be fould";
            public const string ErrorLoadingFile = "An error occured while loading the vocabulary file. Details: {0}.";
            public const string ErrorSavingFile = "An error occured while saving the vocabulary file. Details: {0}.";
            public const string MultipleSelectionForEdit = "Please select only one word to edit";

            public const string ReloadFormTitle = "Reload";
            public const string ConfirmReloadQuestion = "Doing a reload will cause any unsaved data to be lost. Are you sure you want to reload the file?";

            public const string WindowClosingTitle = "Window Close Confirmation";
            public const string ConfirmWindowClosingQuestion = "There are unsaved modifications that will be lost if you close the window. Do you want to close it anyway?";

            public const string DeleteFormTitle = "Delete";
            public const string ConfirmWordRemovalQuestion = "Do you really want to remove the selected word(s) from the vocabulary?";

            public const string NoWordToTestTitle = "Empty vocabulary";
            public const string NoWordToTestMsg = "You must add words to the vocabulary before being able to start a test.";

            public const string ErrorExportingFile = "An error occured while exporting the list to a .txt file. Details: {0}.";

            public const string SaveSuccessTitle = "Save";
            public const string SaveSuccessMsg = "The vocabulary was saved successfully.";

            /// <summary>
            /// Filled with string.Replace on the {BODY_CONTENT} marker rather than string.Format,
            /// because the unescaped CSS braces would make string.Format throw.
            /// </summary>
            public const string HtmlFileStructure = @"
                <!doctype html>
                <html>
                <head>
                    <meta http-equiv=""content-type"" content=""text/html; charset=UTF-8"" />
                    <title>My Vocabulary Export</title>
                    <style type=""text/css"">
                        table.tbl
                        {
                            border-width: 1px;
                            border-spacing: 0px;
                            border-style: solid;
                            border-color: gray;
                            border-collapse: collapse;
                        }
                        table.tbl td
                        {
                            border-width: 1px;
                            padding: 2px;
                            border-style: solid;
                            border-color: gray;
                        }                                               
                        .highlightedText     
                        {   
        	                color: Navy;
                        }
                    </style>
                </head>
                <body>
                    {BODY_CONTENT}
                </body>
                </html>";
        }

        /// <summary>
        /// Set by drag-and-drop, add, edit and delete; cleared by LoadFile and by a successful
        /// save. Sorting does not set it. Reload and window closing read it to decide whether to
        /// ask before losing edits.
        /// </summary>
        protected bool hasDataChanges = false;
        protected bool errorLoadingFile = false; //this flag is used to determine if loading the file failed and thus preventing adding new controls to the form

        /// <summary>
        /// Path of the vocabulary XML file; load, save, export and the test window all read it.
        /// </summary>
        private string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { this.filePath = value; }
        }

        private ToolStrip tsMenu;
        private ToolStripButton btnSave;
        private ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnAdd;
        private ListView lvWords;
        private ToolStripButton btnEdit;
        private ToolStripButton btnDelete;
        private ToolStripButton btnReload;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnTest;
        private ColumnHeader chWord;
        private ColumnHeader chTranslation;
        private ContextMenuStrip cvWords;
        private ToolStripMenuItem testVocabulary;
        private ToolStripMenuItem addWord;
        private ToolStripMenuItem editWord;
        private ToolStripMenuItem deleteWord;
        private ToolStripMenuItem sortWords;
        private ToolStripButton btnSort;
        private ToolStripMenuItem sortWordsDesc;
        private ToolStripButton btnSortDesc;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnExport;
        private SaveFileDialog saveFileDialog1;
        private ToolStripTextBox tbSearch;
        private ToolStripButton btnSearch;
        private ToolStripSeparator toolStripSeparator4;

        /// <summary>
        /// Write-only: assigning a name only updates the window title through FormTitle, for
        /// example "Vocabulary File - words".
        /// </summary>
        public string FileName
        {
            set
            {
                this.Text = string.Format(FormMessages.FormTitle, value);
            }
        }

        /// <summary>
        /// Read by the code that creates the form, since the constructor already runs LoadFile and
        /// has no other way to report a failed load.
        /// </summary>
        public bool ErrorLoadingFile
        {
            get
            {
                return this.errorLoadingFile;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which owns the tooltip and the context menu, before the
        /// base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Vocabulary));
            this.tsMenu = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnReload = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSort = new System.Windows.Forms.ToolStripButton();
            this.btnSortDesc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSearch = new System.Windows.Forms.ToolStripTextBox();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTest = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lvWords = new System.Windows.Forms.ListView();
            this.chWord = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chTranslation = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cvWords = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.testVocabulary = new System.Windows.Forms.ToolStripMenuItem();
            this.addWord = new System.Windows.Forms.ToolStripMenuItem();
            this.editWord = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWord = new System.Windows.Forms.ToolStripMenuItem();
            this.sortWords = new System.Windows.Forms.ToolStripMenuItem();
            this.sortWordsDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tsMenu.SuspendLayout();
            this.cvWords.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMenu
            // 
            this.tsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnExport,
            this.btnReload,
            this.toolStripSeparator1,
            this.btnAdd,
            this.btnEdit,
            this.btnDelete,
            this.toolStripSeparator2,
            this.btnSort,
            this.btnSortDesc,
            this.toolStripSeparator3,
            this.tbSearch,
            this.btnSearch,
            this.toolStripSeparator4,
            this.btnTest});
            this.tsMenu.Location = new System.Drawing.Point(0, 0);
            this.tsMenu.Name = "tsMenu";
            this.tsMenu.Size = new System.Drawing.Size(604, 25);
            this.tsMenu.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(23, 22);
            this.btnSave.Text = "Save   Ctrl+S";
            this.btnSave.ToolTipText = "Save the vocabulary";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(23, 22);
            this.btnExport.Text = "Export";
            this.btnExport.ToolTipText = "Export the list to a .txt file";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReload
            // 
            this.btnReload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnReload.Image = ((System.Drawing.Image)(resources.GetObject("btnReload.Image")));
            this.btnReload.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(23, 22);
            this.btnReload.Text = "Reload";
            this.btnReload.ToolTipText = "Reload the vocabulary";
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 22);
            this.btnAdd.Text = "Add";
            this.btnAdd.ToolTipText = "Create a new item under the selected element in the list or at the end of the lis" +
                "t if no selection is available";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 22);
            this.btnEdit.Text = "Edit";
            this.btnEdit.ToolTipText = "Edit the selected word";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(23, 22);
            this.btnDelete.Text = "Delete";
            this.btnDelete.ToolTipText = "Delete the selected word(s)";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnSort
            // 
            this.btnSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSort.Image = global::MyVocabulary.Properties.Resources.Sort;
            this.btnSort.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSort.Name = "btnSort";
            this.btnSort.Size = new System.Drawing.Size(23, 22);
            this.btnSort.Text = "Sort";
            this.btnSort.ToolTipText = "Ascending sort";
            this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
            // 
            // btnSortDesc
            // 
            this.btnSortDesc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSortDesc.Image = global::MyVocabulary.Properties.Resources.SortDesc;
            this.btnSortDesc.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSortDesc.Name = "btnSortDesc";
            this.btnSortDesc.Size = new System.Drawing.Size(23, 22);
            this.btnSortDesc.Text = "Sort";
            this.btnSortDesc.ToolTipText = "Descending sort";
            this.btnSortDesc.Click += new System.EventHandler(this.btnSortDesc_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tbSearch
            // 
            this.tbSearch.AcceptsReturn = true;
            this.tbSearch.AcceptsTab = true;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(100, 25);
            this.tbSearch.Text = "Search...";
            this.tbSearch.ToolTipText = "Search a word in the vocabulary. All matches will be selected in the list.";
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.DoubleClick += new System.EventHandler(this.tbSearch_DoubleClick);
            // 
            // btnSearch
            // 
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSearch.Image = global::MyVocabulary.Properties.Resources.Search;
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(23, 22);
            this.btnSearch.Text = "Search";
            this.btnSearch.ToolTipText = "Search a word in the vocabulary. All matches will be selected in the list.";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnTest
            // 
            this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
            this.btnTest.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(23, 22);
            this.btnTest.Text = "Test";
            this.btnTest.ToolTipText = "Start testing the vocabulary Ctrl+T";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lvWords
            // 
            this.lvWords.AllowDrop = true;
            this.lvWords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWord,
            this.chTranslation});
            this.lvWords.ContextMenuStrip = this.cvWords;
            this.lvWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWords.FullRowSelect = true;
            this.lvWords.Location = new System.Drawing.Point(0, 25);
            this.lvWords.Name = "lvWords";
            this.lvWords.Size = new System.Drawing.Size(604, 448);
            this.lvWords.TabIndex = 1;
            this.lvWords.UseCompatibleStateImageBehavior = false;
            this.lvWords.View = System.Windows.Forms.View.Details;
            this.lvWords.SelectedIndexChanged += new System.EventHandler(this.lvWords_SelectedIndexChanged);
            this.lvWords.DoubleClick += new System.EventHandler(this.lvWords_DoubleClick);
            this.lvWords.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvWords_DragDrop);
            this.lvWords.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvWords_DragEnter);
            this.lvWords.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvWords_ItemDrag);
            this.lvWords.DragOver += new System.Windows.Forms.DragEventHandler(this.lvWords_DragOver);
            // 
            // chWord
            // 
            this.chWord.Text = "Word";
            this.chWord.Width = 160;
            // 
            // chTranslation
            // 
            this.chTranslation.Text = "Translation";
            this.chTranslation.Width = 414;
            // 
            // cvWords
            // 
            this.cvWords.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testVocabulary,
            this.addWord,
            this.editWord,
            this.deleteWord,
            this.sortWords,
            this.sortWordsDesc});
            this.cvWords.Name = "cvWords";
            this.cvWords.Size = new System.Drawing.Size(169, 136);
            this.cvWords.Opening += new System.ComponentModel.CancelEventHandler(this.cvWords_Opening);
            // 
            // testVocabulary
            // 
            this.testVocabulary.Image = ((System.Drawing.Image)(resources.GetObject("testVocabulary.Image")));
            this.testVocabulary.Name = "testVocabulary";
            this.testVocabulary.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.testVocabulary.Size = new System.Drawing.Size(168, 22);
            this.testVocabulary.Text = "Test";
            this.testVocabulary.ToolTipText = "Start testing the vocabulary";
            this.testVocabulary.Click += new System.EventHandler(this.testVocabulary_Click);
            // 
            // addWord
            // 
            this.addWord.Image = ((System.Drawing.Image)(resources.GetObject("addWord.Image")));
            this.addWord.Name = "addWord";
            this.addWord.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.addWord.Size = new System.Drawing.Size(168, 22);
            this.addWord.Text = "Add";
            this.addWord.ToolTipText = "Create a new item under the selected element in the list or at the end of the lis" +
                "t if no selection is available";
            this.addWord.Click += new System.EventHandler(this.addWord_Click);
            // 
            // editWord
            // 
            this.editWord.Image = ((System.Drawing.Image)(resources.GetObject("editWord.Image")));
            this.editWord.Name = "editWord";
            this.editWord.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.editWord.Size = new System.Drawing.Size(168, 22);
            this.editWord.Text = "Edit";
            this.editWord.ToolTipText = "Edit the selected word";
            this.editWord.Click += new System.EventHandler(this.editWord_Click);
            // 
            // deleteWord
            // 
            this.deleteWord.Image = ((System.Drawing.Image)(resources.GetObject("deleteWord.Image")));
            this.deleteWord.Name = "deleteWord";
            this.deleteWord.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Delete)));
            this.deleteWord.Size = new System.Drawing.Size(168, 22);
            this.deleteWord.Text = "Delete";
            this.deleteWord.ToolTipText = "Delete the selected word(s)";
            this.deleteWord.Click += new System.EventHandler(this.deleteWord_Click);
            // 
            // sortWords
            // 
            this.sortWords.Image = global::MyVocabulary.Properties.Resources.Sort;
            this.sortWords.Name = "sortWords";
            this.sortWords.Size = new System.Drawing.Size(168, 22);
            this.sortWords.Text = "Sort";
            this.sortWords.ToolTipText = "Ascending sort";
            this.sortWords.Click += new System.EventHandler(this.sortWords_Click);
            // 
            // sortWordsDesc
            // 
            this.sortWordsDesc.Image = global::MyVocabulary.Properties.Resources.SortDesc;
            this.sortWordsDesc.Name = "sortWordsDesc";
            this.sortWordsDesc.Size = new System.Drawing.Size(168, 22);
            this.sortWordsDesc.Text = "Sort";
            this.sortWordsDesc.ToolTipText = "Descending sort";
            this.sortWordsDesc.Click += new System.EventHandler(this.sortWordsDesc_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "html";
            this.saveFileDialog1.FileName = "Export";
            this.saveFileDialog1.Filter = "HTML files|*.html|HTM files|*.htm|Text files|*.txt";
            this.saveFileDialog1.Title = "Export to file";
            // 
            // Vocabulary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(604, 473);
            this.Controls.Add(this.lvWords);
            this.Controls.Add(this.tsMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Vocabulary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Vocabulary_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Vocabulary_KeyDown);
            this.tsMenu.ResumeLayout(false);
            this.tsMenu.PerformLayout();
            this.cvWords.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// InitializeComponent must run before LoadFile, because loading fills lvWords and toggles
        /// the toolbar buttons it creates.
        /// </summary>
        public Vocabulary(string FilePath)
        {
            InitializeComponent();

            this.FilePath = FilePath;
            LoadFile();
        }
        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Rebuilds the list from FilePath and resets the change flag, so any in-memory edits are
        /// discarded. A missing file or a parse error shows a message and sets errorLoadingFile. In
        /// that case the list stays empty, or holds the items read before the error.
        /// </summary>
        protected void LoadFile()
        {
            errorLoadingFile = false;
            lvWords.Items.Clear();
            hasDataChanges = false;
            // Test and sort stay disabled until at least one valid word has been loaded.
            btnTest.Enabled = btnSort.Enabled = btnSortDesc.Enabled = false;

            if (!File.Exists(FilePath))
            {
                new CustomMessageBox(FormMessages.FileNotFound, FormMessages.ErrorMessageTitle, CustomMessageBoxButtons.Cancel).ShowDialog(this);
                errorLoadingFile = true;
                return;
            }

            try
            {
                XDocument xdoc = XDocument.Load(FilePath);
                XElement root = xdoc.Root;
                // A root with no child elements leaves the list empty without raising an error.
                if (root != null && root.HasElements)
                {
                    // Only root children named VocabularyWord are read; other elements are
                    // skipped.
                    foreach (XElement xElem in root.Elements("VocabularyWord"))
                    {
                        // An empty VocabularyWord element produces no item.
                        if (!xElem.HasElements)
                            continue;

                        App_Code.CustomListViewItem lvItem = new App_Code.CustomListViewItem();
                        VocabularyWord tempWord = new VocabularyWord();
                        // The VocabularyWord object is stored on the item before it is filled;
                        // later edits, saving, export and the test all read this object rather
                        // than the visible columns.
                        lvItem.AdditionalInfo["VocabularyWord"] = tempWord;

                        foreach (XElement elem in xElem.Elements())
                        {
                            // Child elements are matched by local name, so namespaces are ignored;
                            // unknown names are skipped, and a repeated name overwrites the
                            // earlier value.
                            switch (elem.Name.LocalName)
                            {
                                case "Word":
                                    tempWord.Word = elem.Value;
                                    continue;
                                case "Translation":
                                    tempWord.Translation = elem.Value;
                                    continue;
                                case "PartOfSpeech":
                                    tempWord.PartOfSpeech = elem.Value;
                                    continue;
                                case "Examples":
                                    tempWord.Examples = elem.Value;
                                    continue;
                                case "Remarks":
                                    tempWord.Remarks = elem.Value;
                                    continue;
                            }
                        }

                        // Entries whose Word or Translation is blank after trimming are dropped.
                        // Their data is then missing from the list, and the next save leaves them
                        // out of the file.
                        if (!string.IsNullOrEmpty(tempWord.Word.Trim())
                            && !string.IsNullOrEmpty(tempWord.Translation.Trim()))
                        {
                            lvItem.Text = tempWord.Word;
                            // The translation becomes the second column; the item text is the
                            // first column.
                            lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, tempWord.Translation));
                            lvWords.Items.Add(lvItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(string.Format(FormMessages.ErrorLoadingFile, ex.Message), FormMessages.ErrorMessageTitle, CustomMessageBoxButtons.Cancel).ShowDialog(this);
                errorLoadingFile = true;
                return;
            }
            finally
            {
                // Runs after the catch's return as well, so the buttons always match what actually
                // got loaded.
                btnTest.Enabled = btnSort.Enabled = btnSortDesc.Enabled = lvWords.Items.Count > 0;
            }
        }

        #region MENU EVENTS

        /// <summary>
        /// Double-clicking a row behaves like the Edit button, including the single-selection
        /// check.
        /// </summary>
        private void lvWords_DoubleClick(object sender, EventArgs e)
        {
            btnEdit_Click(sender, e);
        }

        /// <summary>
        /// Edit and Delete are enabled for any selection; the multi-selection limit for editing is
        /// enforced in btnEdit_Click.
        /// </summary>
        private void lvWords_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool haveSelection = lvWords.SelectedItems.Count > 0;
            btnEdit.Enabled = btnDelete.Enabled = haveSelection;
        }

        /// <summary>
        /// With a selection the menu offers Edit and Delete and hides Sort and Test; without one it
        /// does the reverse. Add is never hidden. Sort and Test are also disabled when the list is
        /// empty.
        /// </summary>
        private void cvWords_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool haveItems = lvWords.Items.Count > 0;
            bool haveSelectedItems = lvWords.SelectedItems.Count > 0;

            cvWords.Items["sortWordsDesc"].Visible = !haveSelectedItems;
            cvWords.Items["sortWords"].Visible = cvWords.Items["testVocabulary"].Visible = !haveSelectedItems;

            cvWords.Items["deleteWord"].Visible = cvWords.Items["editWord"].Visible = haveSelectedItems;

            cvWords.Items["sortWordsDesc"].Enabled = cvWords.Items["sortWords"].Enabled = cvWords.Items["testVocabulary"].Enabled = haveItems;
        }

        /// <summary>
        /// The drag payload is the marker string "lvWords"; the drop handlers accept only this
        /// text. The selected items themselves are read from lvWords at drop time.
        /// </summary>
        private void lvWords_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Set the drag data and drag effect
            lvWords.DoDragDrop("lvWords", DragDropEffects.Move);
        }

        private void lvWords_DragEnter(object sender, DragEventArgs e)
        {
            // Non-text data, such as files dragged from outside, is refused.
            if (!e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            string str = ((string)e.Data.GetData(typeof(string)));
            // Text from another source that is not exactly the marker is also refused.
            e.Effect = (str.CompareTo("lvWords") == 0) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Decides, as the pointer moves, whether a drop is allowed at the item under it. Empty
        /// space and the dragged (selected) items are refused. EnsureVisible on the hovered item
        /// scrolls the list when the pointer nears its edges.
        /// </summary>
        private void lvWords_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Point where the mouse is
            Point p = lvWords.PointToClient(new Point(e.X, e.Y));

            // Where is the item that the mouse is over?
            ListViewItem item = lvWords.GetItemAt(p.X, p.Y);

            // If the item is null stop and display the do not drop cursor.
            if (item == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // If the item is one of the selected items then the drop
            // can not proceed, so stop.
            foreach (App_Code.CustomListViewItem selectedItem in lvWords.SelectedItems)
                if (selectedItem.Index == item.Index)
                {
                    e.Effect = DragDropEffects.None;
                    item.EnsureVisible();
                    return;
                }

            // Did the user drag an item from a ListView? If not then
            // stop and display the do not drag symbol.
            string str = (string)e.Data.GetData(typeof(System.String));
            // Same marker check as in DragEnter, repeated because the pointer may have moved over
            // a different item.
            if (str.CompareTo("lvWords") == 0)
            {
                e.Effect = DragDropEffects.Move;
                item.EnsureVisible();
            }
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Moves the selected items to the drop target by inserting clones and then removing the
        /// originals. Dropping onto empty space does nothing.
        /// </summary>
        private void lvWords_DragDrop(object sender, DragEventArgs e)
        {
            if (lvWords.SelectedItems.Count == 0)
                return;

            // Point where the mouse is
            Point p = lvWords.PointToClient(new Point(e.X, e.Y));

            // Where was the item dropped?
            ListViewItem dropTarget = lvWords.GetItemAt(p.X, p.Y);

            if (dropTarget == null)
                return;

            // Example: with A(0) B(1) C(2) D(3) and B selected, dropping on D gives 3 > 1, so
            // insertIndex 4. The clone lands after D, and removing B leaves A C D B. Dropping on A
            // keeps index 0, giving B A C D after removal.
            int insertIndex = dropTarget.Index;

            // Only the first selected item's index is compared, so with a selection spread over
            // both sides of the target the position is judged from its first item.
            if (insertIndex > lvWords.SelectedItems[0].Index)
                insertIndex++;

            System.Collections.ArrayList itemsToMove = new System.Collections.ArrayList(lvWords.SelectedItems.Count);

            foreach (App_Code.CustomListViewItem item in lvWords.SelectedItems)
            {
                // A ListViewItem cannot be inserted while it still belongs to the list, so a clone
                // is inserted instead.
                App_Code.CustomListViewItem clone = (App_Code.CustomListViewItem)item.Clone();
                // The clone gets the same AdditionalInfo reference, so it keeps pointing at the
                // original VocabularyWord object.
                clone.AdditionalInfo = item.AdditionalInfo;
                itemsToMove.Add(clone);
            }

            // Insert the items in the new place.
            for (int i = itemsToMove.Count - 1; i >= 0; i--)
            {
                // Inserting in reverse order at one fixed index keeps the moved items in their
                // original relative order.
                lvWords.Items.Insert(insertIndex, (ListViewItem)itemsToMove[i]);
            }

            // Remove the items from their original place.
            foreach (App_Code.CustomListViewItem item in lvWords.SelectedItems)
            {
                lvWords.Items.Remove(item);
            }

            hasDataChanges = true;
        }

        /// <summary>
        /// Reloads the file from disk to keep its existing root element, removes all of the root's
        /// child elements and writes one VocabularyWord element per list item in the current order.
        /// If the file cannot be read, nothing is written and the error is shown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                XDocument xdoc = XDocument.Load(FilePath);
                
                XElement root = xdoc.Root;
                if (root == null)
                {
                    root = new XElement("DocumentElement");
                    xdoc.AddFirst(root);
                }

                // Every existing child of the root is removed, including entries LoadFile skipped,
                // so the file ends up holding exactly what the list shows.
                root.Elements().Remove();
                foreach (App_Code.CustomListViewItem lvItem in lvWords.Items)
                {
                    VocabularyWord tempWord = (VocabularyWord)lvItem.AdditionalInfo["VocabularyWord"];
                    XElement vocabWord = new XElement("VocabularyWord");
                    vocabWord.Add(new XElement("Word", tempWord.Word));
                    vocabWord.Add(new XElement("Translation", tempWord.Translation));
                    vocabWord.Add(new XElement("PartOfSpeech", tempWord.PartOfSpeech));
                    vocabWord.Add(new XElement("Examples", tempWord.Examples));
                    vocabWord.Add(new XElement("Remarks", tempWord.Remarks));

                    root.Add(vocabWord);
                }

                xdoc.Save(FilePath);

                // The flag is cleared only after Save returns; on an exception the edits still
                // count as unsaved.
                hasDataChanges = false;
                new CustomMessageBox(FormMessages.SaveSuccessMsg, FormMessages.SaveSuccessTitle, CustomMessageBoxButtons.OK).ShowDialog(this);
            }
            catch (Exception ex)
            {
                new CustomMessageBox(string.Format(FormMessages.ErrorSavingFile, ex.Message), FormMessages.ErrorMessageTitle, CustomMessageBoxButtons.Cancel).ShowDialog(this);
            }
        }

        /// <summary>
        /// Exports the list in its current order. The target format is chosen from the extension of
        /// the file picked in the dialog.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            FileInfo fileInfo = new FileInfo(FilePath);
            if (fileInfo.Exists)
            {
                saveFileDialog1.InitialDirectory = fileInfo.DirectoryName;
                // Suggests the vocabulary name without a trailing lowercase ".xml": "words.xml"
                // becomes "Exportwords". "WORDS.XML" is kept whole, because the match is
                // case-sensitive.
                saveFileDialog1.FileName = "Export" + new Regex("\\.xml$").Replace(fileInfo.Name, string.Empty);
            }

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Create truncates an existing file of the same name.
                    FileInfo file = new FileInfo(saveFileDialog1.FileName);
                    using FileStream fstream = file.Create();
                    using StreamWriter swriter = new StreamWriter(fstream);

                    // The extension test is case-sensitive, so ".HTML" or ".HTM" takes the
                    // plain-text branch.
                    if (file.Extension.Equals(".html") || file.Extension.Equals(".htm"))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("<table class=\"tbl\">");

                        foreach (App_Code.CustomListViewItem lvItem in lvWords.Items)
                        {
                            VocabularyWord tempWord = (VocabularyWord)lvItem.AdditionalInfo["VocabularyWord"];

                            // One table row for the word plus one for each non-blank extra field.
                            // A word with a part of speech and remarks but no examples gives 1 + 0
                            // + 1 + 1 = 3, so the word cell spans all three rows.
                            int totalItemRows = (string.IsNullOrEmpty(tempWord.PartOfSpeech.Trim()) ? 0 : 1)
                                + (string.IsNullOrEmpty(tempWord.Examples.Trim()) ? 0 : 1)
                                + (string.IsNullOrEmpty(tempWord.Remarks.Trim()) ? 0 : 1)
                                + 1; //add 1 for the main word as well

                            // Word and translation are HTML-encoded so characters such as < or &
                            // show as text in the export.
                            sb.AppendLine(string.Format("<tr>" +
                                    "<td rowspan=\"{0}\" class=\"highlightedText\">{1}</td>" +
                                    "<td colspan=\"2\">{2}</td>" +
                                    "</tr>",
                                    totalItemRows, HttpUtility.HtmlEncode(tempWord.Word), HttpUtility.HtmlEncode(tempWord.Translation)
                                ));
                            if (!string.IsNullOrEmpty(tempWord.PartOfSpeech.Trim()))
                                sb.AppendLine(string.Format("<tr><td>Part Of Speech:</td><td>{0}</td></tr>", HttpUtility.HtmlEncode(tempWord.PartOfSpeech)));
                            if (!string.IsNullOrEmpty(tempWord.Examples.Trim()))
                                sb.AppendLine(string.Format("<tr><td>Examples:</td><td>{0}</td></tr>", NewLinesInHTML(tempWord.Examples)));
                            if (!string.IsNullOrEmpty(tempWord.Remarks.Trim()))
                                sb.AppendLine(string.Format("<tr><td>Remarks:</td><td>{0}</td></tr>",NewLinesInHTML(tempWord.Remarks)));
                        }

                        sb.AppendLine("</table>");

                        swriter.Write(FormMessages.HtmlFileStructure.Replace("{BODY_CONTENT}", sb.ToString()));
                    }
                    else
                    {
                        foreach (App_Code.CustomListViewItem lvItem in lvWords.Items)
                        {
                            VocabularyWord tempWord = (VocabularyWord)lvItem.AdditionalInfo["VocabularyWord"];
                            // Each entry starts with "word = translation", followed by its
                            // non-blank extra fields and a dashed separator and a blank line.
                            swriter.WriteLine("{0} = {1}", tempWord.Word, tempWord.Translation);
                            if (!string.IsNullOrEmpty(tempWord.PartOfSpeech.Trim()))
                                WriteLinesToWriter(swriter, string.Format("Part Of Speech: {0}", tempWord.PartOfSpeech));
                            if (!string.IsNullOrEmpty(tempWord.Examples.Trim()))
                                WriteLinesToWriter(swriter, string.Format("Examples: {0}", tempWord.Examples));
                            if (!string.IsNullOrEmpty(tempWord.Remarks.Trim()))
                                WriteLinesToWriter(swriter, string.Format("Remarks: {0}", tempWord.Remarks));
                            swriter.WriteLine("----------------------------------------------------------------------------------------------");
                            swriter.WriteLine(string.Empty);
                        }
                    }   

                    swriter.Flush();
                    swriter.Close();
                    fstream.Close();
                }
                catch (Exception ex)
                {
                    new CustomMessageBox(string.Format(FormMessages.ErrorExportingFile, ex.Message), FormMessages.ErrorMessageTitle, CustomMessageBoxButtons.OK).ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Splits text on LF or CRLF and writes each piece as its own line. A lone CR is not
        /// treated as a break. "a\r\nb" gives two lines, "a" and "b".
        /// </summary>
        protected static void WriteLinesToWriter(StreamWriter writer, string text)
        {
            Regex r = new Regex("\\n|\\r\\n");
            string[] lines = r.Split(text);

            foreach (string line in lines)
                writer.WriteLine(line);
        }

        /// <summary>
        /// Encodes before inserting the tags, so the &lt;br /&gt; markup survives while the user's
        /// own angle brackets are escaped: "a&lt;b\r\nc" becomes "a&amp;lt;b&lt;br /&gt;c".
        /// </summary>
        protected static string NewLinesInHTML(string text)
        {
            Regex r = new Regex(@"\n|\r\n");
            return r.Replace(HttpUtility.HtmlEncode(text), "<br />");
        }

        /// <summary>
        /// Asks first only when there are unsaved changes; answering No keeps the current list
        /// untouched.
        /// </summary>
        private void btnReload_Click(object sender, EventArgs e)
        {
            if (hasDataChanges)
            {
                if (new CustomMessageBox(FormMessages.ConfirmReloadQuestion, FormMessages.ReloadFormTitle, CustomMessageBoxButtons.YesNo).ShowDialog() == DialogResult.Yes)
                {
                    LoadFile();
                    hasDataChanges = false;
                }
            }
            else
                LoadFile();
        }

        /// <summary>
        /// AddWord reports a finished entry by calling OnDataSaved; the new word is placed there,
        /// not here.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddWord f = new AddWord(AddWord.AddWordWindowMode.Add, new EventHandler(OnDataSaved));
            f.ShowDialog();
        }

        /// <summary>
        /// Editing works on exactly one selected item. The chosen VocabularyWord is handed to
        /// AddWord, and OnDataSaved writes the result back.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lvWords.SelectedItems.Count == 0)
                return;

            if (lvWords.SelectedItems.Count > 1)
            {
                new CustomMessageBox(FormMessages.MultipleSelectionForEdit, FormMessages.ErrorMessageTitle, CustomMessageBoxButtons.Cancel).ShowDialog();
                return;
            }

            VocabularyWord tempWord = (VocabularyWord)((App_Code.CustomListViewItem)lvWords.SelectedItems[0]).AdditionalInfo["VocabularyWord"];
            
            AddWord f = new AddWord(AddWord.AddWordWindowMode.Edit, new EventHandler(OnDataSaved), tempWord);
            f.ShowDialog();
        }

        /// <summary>
        /// Callback from AddWord in both modes. Edit updates the first selected item in place. Add
        /// creates an item and inserts it right after the first selected item, or at the end when
        /// nothing is selected. Both refresh the test and sort buttons and mark the data as
        /// changed.
        /// </summary>
        public void OnDataSaved(object sender, EventArgs e)
        {
            if (sender == null || !(sender is AddWord))
                return;

            AddWord f = (sender as AddWord);

            if (f.Mode == AddWord.AddWordWindowMode.Edit)
            {
                if (lvWords.SelectedItems.Count == 0)
                    return;

                // Relies on the selection being unchanged since the modal AddWord dialog opened,
                // so the edited item is the one that was selected then.
                SaveData((App_Code.CustomListViewItem)lvWords.SelectedItems[0], f);               

                // The visible columns are copied from the dialog's word; SubItems[0] is the item's
                // own text.
                lvWords.SelectedItems[0].SubItems[0].Text = f.VocabWord.Word;
                lvWords.SelectedItems[0].SubItems[1].Text = f.VocabWord.Translation;
            }
            else
            {
                App_Code.CustomListViewItem item = new App_Code.CustomListViewItem(new string[] { f.VocabWord.Word, f.VocabWord.Translation });

                SaveData(item, f);

                // Example: with the third row selected (index 2), the new word is inserted at
                // index 3.
                if (lvWords.SelectedItems.Count == 0)
                    lvWords.Items.Add(item);
                else
                {
                    int index = lvWords.SelectedItems[0].Index;
                    lvWords.Items.Insert(index + 1, item);
                }
                
                item.EnsureVisible();
            }

            btnTest.Enabled = btnSort.Enabled = btnSortDesc.Enabled = lvWords.Items.Count > 0;

            hasDataChanges = true;
        }

        /// <summary>
        /// Copies every field into the VocabularyWord already attached to the item, creating one if
        /// missing. Because the object is updated in place, clones made by drag-and-drop, which
        /// share the reference, see the change too.
        /// </summary>
        protected static void SaveData(App_Code.CustomListViewItem item, AddWord form)
        {
            if (!item.AdditionalInfo.ContainsKey("VocabularyWord"))
                item.AdditionalInfo["VocabularyWord"] = new VocabularyWord();

            VocabularyWord temp = (VocabularyWord)item.AdditionalInfo["VocabularyWord"];
            temp.Word = form.VocabWord.Word;
            temp.Translation = form.VocabWord.Translation;
            temp.PartOfSpeech = form.VocabWord.PartOfSpeech;
            temp.Examples = form.VocabWord.Examples;
            temp.Remarks = form.VocabWord.Remarks;
        }

        /// <summary>
        /// Removes every selected item after a Yes confirmation, then disables test and sort if the
        /// list became empty.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lvWords.SelectedItems.Count == 0)
                return;

            if (new CustomMessageBox(FormMessages.ConfirmWordRemovalQuestion, FormMessages.DeleteFormTitle, CustomMessageBoxButtons.YesNo).ShowDialog() == DialogResult.Yes)
            {
                foreach (ListViewItem itemToRemove in lvWords.SelectedItems)
                {
                    lvWords.Items.Remove(itemToRemove);
                }

                btnTest.Enabled = btnSort.Enabled = btnSortDesc.Enabled = lvWords.Items.Count > 0;

                hasDataChanges = true;
            }
        }

        /// <summary>
        /// Collects the items' VocabularyWord objects in list order and opens the test window
        /// modally with them and the file path.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            List<VocabularyWord> words = new List<VocabularyWord>();
            foreach (App_Code.CustomListViewItem lvItem in lvWords.Items)
                words.Add((VocabularyWord)lvItem.AdditionalInfo["VocabularyWord"]);

            // Reached when the list is empty, for example through the Ctrl+T shortcut, which works
            // even when the Test button is disabled.
            if (words.Count == 0)
            {
                new CustomMessageBox(FormMessages.NoWordToTestMsg, FormMessages.NoWordToTestTitle, CustomMessageBoxButtons.OK).ShowDialog();
                return;
            }

            VocabularyTest testForm = new VocabularyTest(words, FilePath);
            testForm.ShowDialog();
        }

        /// <summary>
        /// ListView sorts by item text, which is the word column. Sorting is set back to None so
        /// that later inserts and drops keep their chosen position instead of being re-sorted.
        /// </summary>
        private void btnSort_Click(object sender, EventArgs e)
        {
            lvWords.Sorting = SortOrder.Ascending;
            lvWords.Sort();
            lvWords.Sorting = SortOrder.None;
        }

        private void btnSortDesc_Click(object sender, EventArgs e)
        {
            lvWords.Sorting = SortOrder.Descending;
            lvWords.Sort();
            lvWords.Sorting = SortOrder.None;
        }

        private void testVocabulary_Click(object sender, EventArgs e)
        {
            btnTest_Click(sender, e);
        }

        private void addWord_Click(object sender, EventArgs e)
        {
            btnAdd_Click(sender, e);
        }

        private void editWord_Click(object sender, EventArgs e)
        {
            btnEdit_Click(sender, e);
        }

        private void deleteWord_Click(object sender, EventArgs e)
        {
            btnDelete_Click(sender, e);
        }

        private void sortWords_Click(object sender, EventArgs e)
        {
            btnSort_Click(sender, e);
        }

        private void sortWordsDesc_Click(object sender, EventArgs e)
        {
            btnSortDesc_Click(sender, e);
        }

        /// <summary>
        /// Selects every item whose word or translation contains the search text, ignoring case,
        /// and deselects the rest. Only the first match is scrolled into view. An empty search text
        /// matches everything.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            lvWords.Focus();

            bool firstMatch = false;

            foreach (ListViewItem lvItem in lvWords.Items)
            {
                // The first match takes this branch once; later items fall to the else branch,
                // which applies the same test without scrolling.
                if (!firstMatch
                    && (lvItem.SubItems[0].Text.ToLower().Contains(tbSearch.Text.ToLower())
                    || lvItem.SubItems[1].Text.ToLower().Contains(tbSearch.Text.ToLower())))
                {
                    lvItem.Selected = true;
                    lvItem.EnsureVisible();
                    firstMatch = true;
                }
                else
                    lvItem.Selected = lvItem.SubItems[0].Text.ToLower().Contains(tbSearch.Text.ToLower())
                        || lvItem.SubItems[1].Text.ToLower().Contains(tbSearch.Text.ToLower());
            }
        }

        /// <summary>
        /// Enter runs the search. Suppressing the key press stops the text box from handling the
        /// Return itself.
        /// </summary>
        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;

            e.Handled = true;
            e.SuppressKeyPress = true;     

            btnSearch_Click(sender, e);
        }

        private void tbSearch_DoubleClick(object sender, EventArgs e)
        {
            tbSearch.SelectAll();
        }

        /// <summary>
        /// KeyPreview lets the form see these keys before the focused control. Ctrl+F moves to the
        /// search box with its text selected, and Ctrl+S saves. Other Ctrl shortcuts come from the
        /// context menu items.
        /// </summary>
        private void Vocabulary_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control)
                return;

            switch(e.KeyCode)
            {
                //Ctrl + F
                case Keys.F:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    tbSearch.SelectAll();
                    tbSearch.Focus();
                    break;
                //Ctrl + S
                case Keys.S:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    btnSave_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Closing is cancelled only when there are unsaved changes and the user answers No;
        /// otherwise the window closes without saving.
        /// </summary>
        private void Vocabulary_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (hasDataChanges
                && new CustomMessageBox(FormMessages.ConfirmWindowClosingQuestion, FormMessages.WindowClosingTitle, CustomMessageBoxButtons.YesNo).ShowDialog() == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        #endregion MENU EVENTS

        #endregion METHODS
    }
}
