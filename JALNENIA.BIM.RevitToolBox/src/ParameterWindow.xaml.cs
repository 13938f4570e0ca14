/*
 * Shows one family's types, parameters and preview views in a dialog. On load it opens the .rfa
 * through Revit, asks RfaFile for the type names and per-type parameter lists, and fills both
 * combos. Selecting a type binds its parameters to the grid; selecting a view renders that view
 * into the preview border. The document stays open on the RfaFile until the window closes, where
 * it is closed without saving.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Interaction logic for ParameterWindow.xaml
    /// </summary>
    public partial class ParameterWindow : System.Windows.Window
    {
        RfaFile _file;

        UIApplication app;

        IList<string> typeNames;

        Dictionary<string, ObservableCollection<RfaParam>> typeParams;

        public ParameterWindow(UIApplication app, RfaFile file, ImageSource icon)
        {
            this.app = app;
            _file = file;
            this.InitializeComponent();
            // The owner's icon is the preview until a view is chosen or no view is found.
            this.bdrPreview.Background = new ImageBrush(icon);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Any failure to open or read the family leaves both combos empty while the window
            // stays shown.
            try
            {
                this._file.RfaDoc = this.app.Application.OpenDocumentFile(this._file.FullName);
                this._file.GetParamInfo(out this.typeNames, out this.typeParams);
            }
            catch (Exception)
            {
                return;
            }


            this.FillFamlyViewComboBox();
            this.FillFamilyTypeComboBox();

        }

        private void familyTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var key = this.familyTypeComboBox.SelectedItem as string;
            // Every name in the combo came from the same loop that filled typeParams, so the
            // lookup finds an entry.
            var item = this.typeParams[key];
            this.paraDataGrid.ItemsSource = item;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this._file.RfaDoc.Close(false);
        }

        void FillFamilyTypeComboBox()
        {
            foreach (var item in typeNames)
            {
                this.familyTypeComboBox.Items.Add(item);
            }
            // Selecting index 0 raises SelectionChanged, so the first type's parameters appear at
            // once.
            this.familyTypeComboBox.SelectedIndex = 0;
        }

        void FillFamlyViewComboBox()
        {
            var views = this._file.GetPrintedViews();
            foreach (var item in views)
            {
                this.familyViewComboBox.Items.Add(item.Name);
            }
            // Without a picture-titled view, the bundled fallback image replaces the icon.
            // Otherwise, selecting the first view renders it.
            if (views.Count == 0)
            {
                Uri uri = new Uri("/JALNENIA.BIM.RevitToolBox;component/Image/kakkei.jpg", UriKind.Relative);
                this.bdrPreview.Background = new ImageBrush(new BitmapImage(uri));
            }
            else
            {
                this.familyViewComboBox.SelectedIndex = 0;
            }
        }

        private void familyViewComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.familyViewComboBox.SelectedValue == null)
                return;
            string selectview = this.familyViewComboBox.SelectedValue.ToString();
            

            // The selected view's name picks which image the importer returns.
            System.Drawing.Image img = Autodesk.Revit.UI.ImageImporter.ImportImage(this._file.RfaDoc, selectview);
            MemoryStream ms = new MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // GetBuffer can be longer than the written PNG data. The data is then written again to
            // the end of the same stream; decoding starts from the first copy.
            byte[] bytes = ms.GetBuffer();
            byte[] byteImage = new Byte[bytes.Length];
            System.Buffer.BlockCopy(bytes, 0, byteImage, 0, bytes.Length);
            ms.Write(byteImage, 0, byteImage.Length);
            // Both writes left the position at the end, so it is rewound before BitmapImage reads.
            // The stream stays attached as its source.
            ms.Position = 0;
            BitmapImage bip = new BitmapImage();
            bip.BeginInit();
            bip.StreamSource = ms;
            bip.EndInit();
            this.bdrPreview.Background = new ImageBrush(bip);
        }


    }
}
