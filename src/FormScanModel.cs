/*
 * Runs one scanning session: images are gathered, the text groups detected in each can be edited,
 * and table definitions parsed from them are imported into the shared diagram. On load it opens
 * the session for the account and user, shows a QR code for the session link and fills dtImageList
 * from the server. Selecting a list row loads that image from a local cache or downloads it, and
 * ClusterizeCurrentImage rebuilds scannedObjects from the row's OCR map or restores its saved
 * objects. Mouse drags add or remove rectangles, and each edit marks the row DIRTY so UpdateDirty
 * can send it before the list reloads and when the form closes. ImportTables opens one
 * FormERDNewTable dialog per parsed table and carries dialog position and the okToAll choice from
 * one dialog to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using QRCoder;
using System.Linq;
using System.Net;
using static System.IO.Directory;
using static System.Math;
using static System.Environment.SpecialFolder;
using static System.Windows.Forms.ListViewItem;
using static System.Windows.Forms.FormStartPosition;
using static System.Windows.Forms.DialogResult;
using static System.Drawing.Color;
using static System.IO.Path;
using static PelnoDor.FormMain;
using static System.Diagnostics.Process;
using static System.Convert;
using static System.Environment;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

namespace PelnoDor
{
    public partial class FormScanModel : Form
    {
        #region Variables

        private ConnectionString connString;
        /// <summary>
        /// Session link that the QR code encodes; buttonDesktop_Click opens the same link on this
        /// computer.
        /// </summary>
        private string linkQR = "";
        /// <summary>
        /// Current session state from the server; its ScanSession id keys every later server call
        /// and the image file names, and its Counter decides whether a refresh reloads the list.
        /// </summary>
        private ScanSessionStatus sss = new ScanSessionStatus();
        /// <summary>
        /// Decrypted read token, appended as the query string when an image is downloaded in
        /// AnalyzeImage.
        /// </summary>
        private string blobSasReadKey = "";
        /// <summary>
        /// One row per scanned image, in the same order as the items in listImages, so a list index
        /// is also a row index here. Edits are kept in SCANNED_OBJECTS and PROXIMITY_PERCENT and
        /// flagged in DIRTY until UpdateDirty sends them.
        /// </summary>
        private DataTable dtImageList = new DataTable();
        /// <summary>
        /// Id of the image shown now, as taken from the list's first column;
        /// buttonImportCurrent_Click imports under this number.
        /// </summary>
        private int lastImageNumber = 0;
        /// <summary>
        /// Rectangles drawn over the current image, in document coordinates; painted by
        /// pictureScan_Paint and serialized into the row's SCANNED_OBJECTS after each change.
        /// </summary>
        private ScannedObjects scannedObjects = new ScannedObjects();
        private List<ScannedTable> scannedTables = new List<ScannedTable>();
        /// <summary>
        /// OCR map of the current image, whose docX and docY give the document size used to scale
        /// between picture box pixels and document coordinates.
        /// </summary>
        private ScanningMap scanningMap = new ScanningMap();

        /// <summary>
        /// True only between a left MouseDown on a loaded image and the next MouseUp; while set,
        /// Paint also draws the rubber-band rectangle.
        /// </summary>
        private bool startDrawing = false;
        /// <summary>
        /// Drag start and end, in picture box pixels, not document coordinates.
        /// </summary>
        private int drawFromX = 0;
        private int drawFromY = 0;
        private int drawToX = 0;
        private int drawToY = 0;
        /// <summary>
        /// Flips on each press of buttonToggle, so the first press checks every item and the next
        /// unchecks them.
        /// </summary>
        private bool toggleSelectAllImages = false;
        /// <summary>
        /// Row index of the image shown now; -1 until an image has loaded, which keeps MouseDown
        /// from starting a drag.
        /// </summary>
        private int lastIndex = -1;

        /// <summary>
        /// Proximity used when clustering the current image, kept between 0 and 100 by the plus and
        /// minus buttons.
        /// </summary>
        private int proximityPercent = 8;

        /// <summary>
        /// Diagram, view, connection, tree, combo boxes, font and image list come from the caller
        /// and are passed on to each FormERDNewTable dialog opened during import.
        /// </summary>
        private Diagram diagram;
        private DiagramView diagramView;
        private Scans scans = new Scans();
        private SnowflakeConnection sc;
        private Font font;
        private ImageList imageList;
        private TreeView dbTreeView;
        private ToolStripComboBox databases;
        private ToolStripComboBox schemas;

        #endregion
        #region Initialization

        public FormScanModel(ConnectionString connString, SnowflakeConnection sc,
            Diagram diagram, DiagramView diagramView,
            ToolStripComboBox databases, ToolStripComboBox schemas,
            TreeView dbTreeView, Font font, ImageList imageList,
            string encryptedBlobSasReadKey)
        {
            // Controls must exist before ConfigureDarkMode sets their colors below.
            InitializeComponent();

            this.connString = connString;
            this.blobSasReadKey = Cripto.Decrypt(encryptedBlobSasReadKey, "");

            ConfigureDarkMode();

            this.sc = sc;
            this.diagram = diagram;
            this.diagramView = diagramView;

            this.dbTreeView = dbTreeView;
            this.databases = databases;
            this.schemas = schemas;

            this.font = font;
            this.imageList = imageList; // shared with FormERDNewTable
        }

        private void FormScanTable_Load(object sender, EventArgs e)
        {
            // Wait cursor covers the config reads, the session call and the list download below;
            // every exit path sets it back to Default.
            Cursor.Current = Cursors.WaitCursor; // Main cursor

            // Configure PelnoDor Defaults -----------------------------------
            if (Config.GetBoolean("ScanImportUpperCase", true))
            {
                // Saved settings written in FormScanModel_FormClosing are restored here, with
                // upper case, 8% proximity and camel-to-snake conversion as defaults when none are
                // stored.
                radioUpper.Checked = true;
            }
            else
            {
                radioLower.Checked = true;
            }

            numericUpDownProximity.Value = Config.GetInt32("ScanProximityDefaultPercent", 8);
            // The saved default also becomes the starting proximity; each image can then override
            // it with its own stored PROXIMITY_PERCENT.
            proximityPercent = (int)numericUpDownProximity.Value;
            labelProximity.Text = proximityPercent.ToString() + "%";

            checkCamelToSnake.Checked = Config.GetBoolean("ScanCamelCaseToSnakeCase", true);

            // Create a link and a QR for the mobile phone user --------------
            scans.account = Utils.GetAccountFromServer(connString.Server);
            scans.username = connString.Username;

            try
            {
                // OpenSession yields the session for this account and user; a null result or an
                // empty id means no usable session, so the form reports it and closes.
                sss = ScanSession.OpenSession(scans.account, scans.username);
                if (sss == null || string.IsNullOrEmpty(sss.ScanSession))
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Cannot retrieve or generate Scan Data Model session.", "Error");
                    Close();
                    return;
                }

                // The session id is appended to the link so the page can tell which session an
                // uploaded image belongs to.
                string link = "https://www.scanportal.example/scanModel?id=" + sss.ScanSession;

                // Started, expiry and image count are shown from sss; the image count text is
                // later compared with the server counter to decide whether to reload.
                SetData();

                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                // Error correction level Q is used, and GetGraphic(6) draws each QR module as 6 by
                // 6 pixels; the picture box then stretches the bitmap to its size.
                QRCodeData qrCodeData = qrGenerator.CreateQrCode(link, QRCodeGenerator.ECCLevel.Q);
                QRCode qrCode = new QRCode(qrCodeData);

                Bitmap qrCodeImage = qrCode.GetGraphic(6); // pixels 6
                pictureQR.Image = qrCodeImage;

                linkQR = link;

                // Loads the image list and selects the first item, which raises
                // SelectedIndexChanged and so loads and analyzes that image right away.
                RefreshScanList();

                if (dtImageList.Rows.Count > 0)
                {
                    // Cache cleanup runs only when the server listed images, so an empty list
                    // never clears the folder.
                    RemoveUnusedImages();
                }
            }
            catch (Exception)
            {
                // Any failure while opening the session, building the QR code or loading the list
                // ends the form the same way as a missing session.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Cannot retrieve or generate Scan Data Model session.", "Error");
                Close();
                return;
            }

            Cursor.Current = Cursors.Default; // Main cursor
        }

        /// <summary>
        /// Deletes cached .jpg files in this account and user's scans folder whose file name
        /// matches no BLOB_NAME in dtImageList. Any error, such as the folder not existing yet, is
        /// ignored, so cleanup never stops the form from loading.
        /// </summary>
        private void RemoveUnusedImages()
        {
            // Remover imagens antigas que não estão no controle
            try
            {
                foreach (var file in Directory.EnumerateFiles(
                    Path.Combine(Environment.GetFolderPath(ApplicationData), $"PelnoDor\\Scans\\{scans.account}.{scans.username}"), "*.jpg"))
                {
                    string fileNameImage = Path.GetFileName(file);
                    // Counts table rows whose BLOB_NAME equals the file name; zero means the
                    // server no longer lists the image.
                    int currCount = (from myRow in dtImageList.AsEnumerable()
                                     where myRow.Field<string>("BLOB_NAME") == fileNameImage
                                     select myRow).Count();

                    if (currCount == 0)
                    {
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        private void SetData()
        {
            // Times are stored in UTC and shown in local time with the "g" format, short date plus
            // short time.
            textStarted.Text = sss.StartedUtc.ToLocalTime().ToString("g");
            textExpires.Text = sss.EndedUtc.ToLocalTime().ToString("g");
            textNumberOfImages.Text = sss.Counter.ToString();
        }
        
        #endregion
        #region Form event functions --------------------------------------------

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks the server for the session status and reloads the list only when the image counter
        /// differs from the count shown. Errors are ignored, so the previous list stays on screen.
        /// </summary>
        private void RefreshScannedModels()
        {
            Cursor.Current = Cursors.WaitCursor; // Main cursor

            try
            {
                sss = ScanSession.GetStatus(sss.ScanSession);
                // The text box always holds the counter set by SetData, so this compares the new
                // count with the last one shown.
                if (sss.Counter != Convert.ToInt32(textNumberOfImages.Text))
                {
                    SetData();
                    RefreshScanList();
                }
            }
            catch (Exception)
            {
            }

            Cursor.Current = Cursors.Default; // Main cursor
        }

        /// <summary>
        /// Saves pending edits first, since the table is replaced next and unsent DIRTY rows would
        /// otherwise be lost.
        /// </summary>
        private void RefreshScanList()
        {
            // Save changes
            UpdateDirty();

            dtImageList.Clear();
            // The new table comes from the server; each of its rows gets one list item in the same
            // order, keeping list indexes equal to row indexes.
            dtImageList = ScanSession.ReadDetails(sss.ScanSession);
            listImages.Items.Clear();

            foreach (DataRow dr in dtImageList.Rows)
            {
                var item = new ListViewItem();
                item.Text = dr["SCAN_ITEM"].ToString();
                item.SubItems.Add(dr["ORIGINAL_FILENAME"].ToString());
                item.SubItems.Add(((DateTime)dr["CREATION_DATETIME_UTC"]).ToLocalTime().ToString());
                listImages.Items.Add(item);
                // Rows fresh from the server have nothing to send, so DIRTY starts false for each.
                dr["DIRTY"] = false;
            }

            if (listImages.Items.Count > 0)
            {
                // Selecting the first item triggers listImages_SelectedIndexChanged, which loads
                // and clusters that image.
                listImages.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Collects every row with DIRTY set into a single update carrying its item id, objects
        /// JSON and proximity, and sends it as JSON in one call. Nothing is sent when no row is
        /// dirty, and rows are not marked clean here; RefreshScanList does that after reloading.
        /// </summary>
        private void UpdateDirty()
        {
            var ssu = new ScanSessionDetailsUpdate();
            ssu.ScanSession = sss.ScanSession;

            foreach (DataRow dr in dtImageList.Rows)
            {
                if ((bool)dr["DIRTY"])
                {
                    var ssdi = new ScanSessionDetailsItem();
                    ssdi.ScanItem = Convert.ToInt32(dr["SCAN_ITEM"]);
                    ssdi.ScannedObjects = dr["SCANNED_OBJECTS"].ToString();
                    ssdi.ProximityPercent = Convert.ToInt32(dr["PROXIMITY_PERCENT"]);
                    ssu.ScanDetails.Add(ssdi);
                }
            }

            if (ssu.ScanDetails.Count > 0)
            {
                Cursor.Current = Cursors.WaitCursor; // Main cursor
                ScanSession.UpdateDetails(JsonConvert.SerializeObject(ssu));
                Cursor.Current = Cursors.Default; // Main cursor
            }
        }

        private void buttonDesktop_Click(object sender, EventArgs e)
        {
            // Opens the session link with the system's default handler, the same link the QR code
            // carries.
            Start(linkQR);
        }

        private void timerPolling_Tick(object sender, EventArgs e)
        {
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshScannedModels();
        }

        private void buttonRefresh2_Click(object sender, EventArgs e)
        {
            RefreshScannedModels();
        }

        private void listImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared, leaving no item to load.
            if (listImages.SelectedItems.Count == 0)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor; // Main cursor

            // The first column holds SCAN_ITEM, which names the image file; the index locates the
            // matching dtImageList row.
            int id = Convert.ToInt32(listImages.SelectedItems[0].Text);
            int myIndex = listImages.SelectedIndices[0];
            AnalyzeImage(id, myIndex);

            Cursor.Current = Cursors.Default; // Main cursor
        }

        /// <summary>
        /// Shows image id from the local cache when present, otherwise downloads it into the cache
        /// first. On success it records id and index as current and clusters the image; on download
        /// failure it shows an error and keeps the previous image and index.
        /// </summary>
        private void AnalyzeImage(int id, int myIndex)
        {
            scannedObjects = new ScannedObjects();

            string folderScans = Path.Combine(
                Environment.GetFolderPath(ApplicationData), $"PelnoDor\\Scans\\{scans.account}.{scans.username}");

            // Ids are padded to three digits, so session S with id 7 gives S_007.jpg; the same
            // name is used for the blob and the cache file.
            string blobFilename = sss.ScanSession + "_" + id.ToString().PadLeft(3, '0') + ".jpg";
            string localFilename = Path.Combine(folderScans, blobFilename);

            if (File.Exists(localFilename))
            {
                Image previous = pictureScan.Image;
                // Reading the bytes into a memory stream leaves the bitmap independent of the
                // file; the old image is disposed only after the new one is shown.
                pictureScan.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(localFilename)));
                previous?.Dispose();
                labelImageNumber.Text = $"Image {id}";
            }
            else
            {
                try
                {
                    // Creates the per-account cache folder on first download; it does nothing when
                    // the folder exists.
                    Directory.CreateDirectory(folderScans);

                    string urlBlob = "https://scanstore.example/scanned-images/" + blobFilename + "?" + blobSasReadKey;
                    using WebClient myWebClient = new WebClient();
                    myWebClient.DownloadFile(urlBlob, localFilename);

                    Image previous = pictureScan.Image;
                    pictureScan.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(localFilename)));
                    previous?.Dispose();
                    labelImageNumber.Text = $"Image {id}";
                }
                catch (Exception)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show($"Image {id} is not available.", "Error");
                    return;
                }
            }

            lastIndex = myIndex;
            lastImageNumber = id;
            ClusterizeCurrentImage();
        }
        
        /// <summary>
        /// Fills scannedObjects for the row at lastIndex. On a normal load it takes the row's
        /// stored proximity, or the default when none is stored, and restores saved objects if
        /// there are any, sending nothing back. Otherwise, and always when changingPercent is true,
        /// it clusters the OCR map again with proximityPercent, dropping any hand edits, and marks
        /// the row DIRTY.
        /// </summary>
        private void ClusterizeCurrentImage(bool changingPercent = false)
        {
            scannedObjects.Clear();
            string existingObjects = "";
            try
            {
                // The OCR map is parsed on every call, including when saved objects are restored,
                // because MouseUp, Paint and ImportTables read it for the current image.
                scanningMap = JsonConvert.DeserializeObject<ScanningMap>(
                    (string)dtImageList.Rows[lastIndex]["OCR_ANALYSIS_JSON"]);

                if (!changingPercent)
                {
                    if (int.TryParse(dtImageList.Rows[lastIndex]["PROXIMITY_PERCENT"].ToString(), out int proximity))
                    {
                        proximityPercent = proximity;
                        labelProximity.Text = proximityPercent.ToString() + "%";
                    }
                    else
                    {
                        // No stored proximity for this image: the default from the settings box is
                        // used and written to the row so it stays with the image.
                        proximityPercent = (int)numericUpDownProximity.Value;
                        labelProximity.Text = proximityPercent.ToString() + "%";
                        dtImageList.Rows[lastIndex]["PROXIMITY_PERCENT"] = proximityPercent;
                    }

                    existingObjects = dtImageList.Rows[lastIndex]["SCANNED_OBJECTS"].ToString();
                    if (!string.IsNullOrEmpty(existingObjects))
                    {
                        // Saved objects, including earlier mouse edits, are restored as they are
                        // and clustering is skipped.
                        scannedObjects = JsonConvert.DeserializeObject<ScannedObjects>(existingObjects);
                        pictureScan.Refresh();
                        return;
                    }
                }

                dtImageList.Rows[lastIndex]["PROXIMITY_PERCENT"] = proximityPercent;
                dtImageList.Rows[lastIndex]["DIRTY"] = true;

                // Clustering runs in this order: text groups by proximity, distinct objects from
                // those groups, removal of invalid objects, then merging of objects.
                ScanningMap.ClusterizeTextsInGroups(scanningMap, proximityPercent);
                scannedObjects.FindDistinctObjects(scanningMap);
                scannedObjects.RemoveInvalidObjects();
                scannedObjects.ClusterizeObjects();

                string clusteredObjects = JsonConvert.SerializeObject(scannedObjects);
                // The row's objects are replaced only when the new JSON differs from what is
                // stored.
                if (!dtImageList.Rows[lastIndex]["SCANNED_OBJECTS"].ToString().Equals(clusteredObjects))
                {
                    dtImageList.Rows[lastIndex]["SCANNED_OBJECTS"] = clusteredObjects;
                    dtImageList.Rows[lastIndex]["DIRTY"] = true;
                }
            }
            catch (Exception)
            {
                // Any parse or clustering error ends here, before the repaint, and the row keeps
                // whatever it held.
                MessageBox.Show("Could not interpret image.", "Error");
                return;
            }

            pictureScan.Refresh();
        }

        private void buttonDecrease_Click(object sender, EventArgs e)
        {
            // Proximity stops at 0; clustering still runs again even if the value did not change.
            if (proximityPercent > 0)
            {
                proximityPercent--;
            }
            labelProximity.Text = proximityPercent.ToString() + "%";
            ClusterizeCurrentImage(true);
        }

        private void buttonIncrease_Click(object sender, EventArgs e)
        {
            // Proximity stops at 100; changingPercent is true so stored objects are replaced by a
            // fresh clustering at the new value.
            if (proximityPercent < 100)
            {
                proximityPercent++;
            }
            labelProximity.Text = proximityPercent.ToString() + "%";
            ClusterizeCurrentImage(true);
        }

        #endregion
        #region Image Editing controls-------------------------------------------

        private void pictureScan_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && lastIndex >= 0)
            {
                startDrawing = true;
                drawFromX = e.Location.X;
                drawFromY = e.Location.Y;
            }
        }

        private void pictureScan_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The end point follows the cursor and the refresh draws the red rectangle in
                // Paint; nothing changes in scannedObjects until MouseUp.
                drawToX = e.Location.X;
                drawToY = e.Location.Y;
                pictureScan.Refresh();
            }
        }

        private void pictureScan_MouseUp(object sender, MouseEventArgs e)
        {
            // Ignores a MouseUp whose MouseDown did not start a drag, such as a right click or a
            // press made before any image loaded.
            if (!startDrawing)
            {
                return;
            }
            startDrawing = false;

            drawToX = e.Location.X;
            drawToY = e.Location.Y;

            try
            {
                // Corners are normalized so a drag in any direction gives x1 <= x2 and y1 <= y2.
                int x1 = Min(drawFromX, drawToX);
                int y1 = Min(drawFromY, drawToY);

                int x2 = Max(drawFromX, drawToX);
                int y2 = Max(drawFromY, drawToY);

                var newObject = new ScannedObject();
                newObject.proximityGroup = scannedObjects.GetMaxObject() + 1; // plus 1 to avoid 0, no group number

                // Pixels become document coordinates by x * docX / Width; with a 807-pixel-wide
                // box and docX 1614, x 100 maps to 200. Paint applies the inverse.
                newObject.x1 = ToInt32(x1 * scanningMap.docX / pictureScan.Width);
                newObject.y1 = ToInt32(y1 * scanningMap.docY / pictureScan.Height);

                newObject.x2 = ToInt32(x2 * scanningMap.docX / pictureScan.Width);
                newObject.y2 = ToInt32(y2 * scanningMap.docY / pictureScan.Height);

                // Existing objects that overlap the new rectangle are removed first, so a drag
                // replaces them.
                bool removed = scannedObjects.RemoveOverlappedWith(newObject, scanningMap);

                // If the object is too small, do not add!
                if (x1 == x2 || y1 == y2)
                {
                    // A zero-width or zero-height drag is a plain click: it only removes what
                    // overlaps, and the row is saved only if something was removed.
                    if (removed)
                    {
                        dtImageList.Rows[lastIndex]["SCANNED_OBJECTS"] =
                            JsonConvert.SerializeObject(scannedObjects);
                        dtImageList.Rows[lastIndex]["DIRTY"] = true;
                    }

                    pictureScan.Refresh();
                    return;
                }

                // Identify the "coordinates" that are within the object area (inside rectangle)
                newObject.FindEdges(scanningMap);

                // The new object's edges have been fitted to the OCR coordinates inside it before
                // it is stored and the row is marked for saving.
                scannedObjects.items.Add(newObject);
                dtImageList.Rows[lastIndex]["SCANNED_OBJECTS"] = JsonConvert.SerializeObject(scannedObjects);
                dtImageList.Rows[lastIndex]["DIRTY"] = true;
            }
            catch (Exception)
            {
                // pass
            }

            pictureScan.Refresh();
        }

        #endregion
        #region closing -----------------------------------------------------------

        private void pictureHelp_Click(object sender, EventArgs e)
        {
            Utils.InvokeHelp("scandatamodel.html");
        }

        private void FormScanModel_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any error while saving is swallowed so that closing is never blocked.
            try
            {
                // Unsent edits are saved before the form goes; with no rows there is nothing to
                // save.
                if (dtImageList.Rows.Count > 0)
                {
                    // Save changes
                    UpdateDirty();
                }

                // These settings are read back in FormScanTable_Load as the next session's
                // defaults.
                Config.SetBoolean("ScanImportUpperCase", radioUpper.Checked);
                Config.SetInt32("ScanProximityDefaultPercent", (int)numericUpDownProximity.Value);
                Config.SetBoolean("ScanCamelCaseToSnakeCase", checkCamelToSnake.Checked);

                // Must set to null and then dispose when close Form, otherwise it leaks memory
                pictureScan.Image = null;
                pictureScan.Dispose();
            }
            catch (Exception)
            {
                // pass
            }
        }
        #endregion
        #region Process Images ----------------------------------------------------

        private void buttonImportCurrent_Click(object sender, EventArgs e)
        {
            bool okToAll = false;
            int leftPos = 0;
            int topPos = 0;
            int importCount = 0;

            // A single image counts as image 1 of 1; the imported count comes back through
            // importCount.
            ImportTables(lastImageNumber, 1, 1, ref okToAll, ref leftPos, ref topPos, ref importCount);

            if (importCount == 1)
            {
                MessageBox.Show($"1 table was imported.", "Information");
            }
            else if (importCount > 1)
            {
                MessageBox.Show($"{importCount} tables were imported.", "Information");
            }
        }
        /// <summary>
        /// Parse the table structures and generate the data model
        /// </summary>
        /// <returns>True, continue with next image processing, false stops the import process</returns>
        private bool ImportTables(int imageNumber, int currImage, int lastImage,
            ref bool okToAll, ref int leftPos, ref int topPos, ref int importCount)
        {
            bool result = true;
            // Works on the image now loaded in scannedObjects and scanningMap, not on imageNumber,
            // which only labels the dialog titles; callers must load the image first.
            scannedObjects.RemoveInvalidObjects();
            // Object groups are written into the map's texts so ParseScannedTables builds one
            // table per object, in upper case or with quoting and optional camel-to-snake
            // conversion per the radio and check boxes.
            scannedObjects.SetProximityFromObjects(scanningMap);
            List<ScannedTable> scannedTables =
                ScannedTables.ParseScannedTables(scanningMap, radioUpper.Checked, checkCamelToSnake.Checked);

            bool emptyDiagram = false;
            // An empty diagram gets 360 by 240 bounds, and the first table's document size sets
            // the ratios used to place every table from this image in that area.
            if (diagram.Nodes.Count == 0)
            {
                emptyDiagram = true;
                diagram.Bounds = new RectangleF(0, 0, 360, 240);
            }

            double convX = 1, convY = 1;
            for (int i = 0; i < scannedTables.Count; i++)
            {
                if (i == 0)
                {
                    convX = 360 / scannedTables[i].DocX;
                    convY = 240 / scannedTables[i].DocY;
                }

                // One modal dialog per table, whose title shows the image and table positions; it
                // receives the last dialog's position and okToAll choice.
                var f = new FormERDNewTable(
                    $"Image {imageNumber} ({currImage} of {lastImage})" +
                        $" - Table {i + 1} of {scannedTables.Count}",
                    currImage, lastImage,
                    i + 1, scannedTables.Count,
                    scannedTables[i], sc, diagram, diagramView,
                    databases, schemas, dbTreeView, this.Font, imageList,
                    leftPos, topPos, emptyDiagram,
                    convX, convY, okToAll);
                if (i == 0)
                {
                    // Only the first table of each image opens centered; later ones open where
                    // leftPos and topPos say.
                    f.StartPosition = CenterParent;
                }
                f.ShowDialog();
                // Position and okToAll are read back from the dialog so the next table and the
                // next image continue from them.
                leftPos = f.Left;
                topPos = f.Top;
                okToAll = f.okToAll;

                // Cancel stops this image and, through the false result, all remaining images;
                // only OK counts as an import, and other results just move on to the next table.
                if (f.DialogResult == Cancel)
                {
                    result = false;
                    break;
                }
                else if (f.DialogResult == OK)
                {
                    importCount++;
                }
            }

            return result;
        }
        #endregion
        #region Upload & Paste Functions ------------------------------------------

        private async void buttonPaste_Click(object sender, EventArgs e)
        {
            // Validate that clipboard contains an image
            if (!Clipboard.ContainsImage())
            {
                MessageBox.Show("The clipboard does not contain an image.", "Error");
                return;
            }

            // Asks for confirmation before uploading; cancelling leaves the clipboard untouched.
            var f = new FormScanClipboard();
            f.StartPosition = CenterParent;
            f.ShowDialog();

            if (f.DialogResult == Cancel)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor; // Main cursor
            // Hides the upload buttons and shows the processing label while the upload is awaited,
            // so another upload cannot start.
            ToggleProcessing(true);

            Image image = Clipboard.GetImage();
            bool result = await ScanSession.UploadImage(
                sss.ScanSession, image, "clipboard.jpg");

            Cursor.Current = Cursors.Default; // Main cursor
            // Reloads the list only if the server's image count changed, which a successful upload
            // is expected to cause.
            RefreshScannedModels();
            ToggleProcessing(false);

            if (result)
            {
                tabScan.SelectedTab = tabImages;
            }

            // Messagebox must be outside threads
            if (result)
            {
                MessageBox.Show("Your clipboard image has been uploaded successfully.", "Information");
            }
            else
            {
                MessageBox.Show("Failed to upload Clipboard image.", "Error");
            }
        }

        private void buttonClose1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void buttonUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // The last image folder from config is used, falling back to the download folder.
                openImage.InitialDirectory = Config.GetString("imagePath", ApiUtils.GetDownloadFolderPath());
                openImage.Filter = "Image Files| *.jpg; *.jpeg; *.png; *.gif; *.tif; *.bmp";
                openImage.FileName = "";
                openImage.Multiselect = true;
                openImage.DefaultExt = "jpg";

                if (openImage.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // An empty file name means no file was chosen, even after OK.
                if (openImage.FileName.Equals(""))
                {
                    return;
                }

                Cursor.Current = Cursors.WaitCursor; // Main cursor
                try
                {
                    Cursor.Current = Cursors.WaitCursor; // Main cursor
                    ToggleProcessing(true);

                    bool result = true;
                    int countSuccess = 0;
                    int countFailed = 0;

                    // Files are uploaded one after another; a failed file is counted and the loop
                    // goes on with the rest.
                    foreach (var imgName in openImage.FileNames)
                    {
                        using Image image = Image.FromFile(imgName);
                        string resultName = GetFileName(imgName);

                        if (await ScanSession.UploadImage(sss.ScanSession, image, resultName))
                        {
                            countSuccess++;
                        }
                        else
                        {
                            result = false; // stop all, not add new lines
                            countFailed++;
                        }
                    }

                    // The list is refreshed only when something was uploaded.
                    if (countSuccess > 0)
                    {
                        RefreshScannedModels();
                    }
                    ToggleProcessing(false);

                    // The view switches to the images tab only when every file succeeded.
                    if (result)
                    {
                        tabScan.SelectedTab = tabImages;
                    }

                    Cursor.Current = Cursors.Default; // Main cursor

                    if (countSuccess == 1)
                    {
                        MessageBox.Show("1 file uploaded successfully.", "Information");
                    }
                    else if (countSuccess > 1)
                    {
                        MessageBox.Show($"{countSuccess} files uploaded successfully.", "Information");
                    }

                    if (countFailed == 1)
                    {
                        MessageBox.Show("Failed to upload 1 file.", "Error");
                    }
                    else if (countFailed > 1)
                    {
                        MessageBox.Show($"Failed to upload {countFailed} files.", "Error");
                    }
                }
                catch (Exception)
                {
                    // A failure such as an unreadable image ends the batch; the processing state
                    // is undone so the buttons work again.
                    ToggleProcessing(false);
                    MessageBox.Show($"Failed to upload files.", "Error");
                }

                Cursor.Current = Cursors.Default; // Main cursor
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the processing label and disables the desktop group during uploads, and restores
        /// both afterward.
        /// </summary>
        private void ToggleProcessing(bool processing)
        {
            labelProcessing.Visible = processing;
            groupDesktop.Enabled = !processing;
        }

        #endregion
        #region List Functions ----------------------------------------------------

        private void buttonToggle_Click(object sender, EventArgs e)
        {
            toggleSelectAllImages = !toggleSelectAllImages;
            for (int i = 0; i < listImages.Items.Count; i++ )
            {
                listImages.Items[i].Checked = toggleSelectAllImages;
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Checked ids are joined with commas; checking items 3 and 5 gives "3,5" with
            // countChecked 2.
            string rowsToDelete = "";
            int countChecked = 0;
            for (int i = 0; i < listImages.Items.Count; i++)
            {
                if (listImages.Items[i].Checked)
                {
                    if (!string.IsNullOrEmpty(rowsToDelete))
                    {
                        rowsToDelete += ",";
                    }
                    rowsToDelete += listImages.Items[i].Text;
                    countChecked++;
                }
            }

            if (string.IsNullOrEmpty(rowsToDelete))
            {
                MessageBox.Show("No items selected.", "Information");
                return;
            }



            if (MessageBox.Show($"Delete {countChecked} image{(countChecked > 1 ? "s" : "")}?",
                    "Confirm action", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor; // Main cursor
            // The server also receives how many images will remain after the delete.
            bool result = ScanSession.DeleteItems(sss.ScanSession,
                rowsToDelete, listImages.Items.Count - countChecked);
            Cursor.Current = Cursors.Default; // Main cursor

            if (result)
            {
                // Remove the selected ones from the dataTable
                for (int i = listImages.Items.Count - 1; i >= 0; i--)
                {
                    if (listImages.Items[i].Checked)
                    {
                        dtImageList.Rows.RemoveAt(i);
                    }
                }

                // The server count has changed, so this reloads the list and selects the first
                // item.
                RefreshScannedModels();
            }
            else
            {
                MessageBox.Show("Delete operation failed.", "Error");
            }
        }

        private void buttonImportSelected_Click(object sender, EventArgs e)
        {
            bool okToAll = false;
            int leftPos = 0;
            int topPos = 0;
            int importCount = 0;
            int selectedCount = 0;
            int totalItems = 0;

            // Count how many will be used
            for (int i = 0; i < listImages.Items.Count; i++)
            {
                if (listImages.Items[i].Checked)
                {
                    selectedCount++;
                }
            }

            // Run import process
            for (int i = 0; i < listImages.Items.Count; i++)
            {
                ListViewItem item = listImages.Items[i];
                if (item.Checked)
                {
                    // Selecting the item raises SelectedIndexChanged, which loads and clusters
                    // that image before ImportTables reads it.
                    listImages.SelectedItems.Clear();
                    listImages.Items[i].Selected = true;
                    int imageNumber = Convert.ToInt32(item.Text);

                    bool result = ImportTables(imageNumber, totalItems + 1, selectedCount,
                        ref okToAll, ref leftPos, ref topPos, ref importCount);
                    // The position counts only checked items, so the second checked image is 2 of
                    // selectedCount whatever its list index.
                    totalItems++;

                    if (!result)
                    {
                        break;
                    }
                }
            }

            // Show result count
            if (importCount == 1)
            {
                MessageBox.Show($"1 table was imported.", "Information");
            }
            else if (importCount > 1)
            {
                MessageBox.Show($"{importCount} tables were imported.", "Information");
            }
        }
        #endregion
        
        private void buttonCloseSession_Click(object sender, EventArgs e)
        {
            if (!MessageBox.Show("Closing the session will permanently delete all"+
                    " of your images. Proceed with this action?",
                    "Confirm action", MessageBoxButtons.YesNoCancel).Equals(DialogResult.Yes))
            {
                return;
            }

            // Nothing happens when the server refuses to close the session; the form stays open.
            if (ScanSession.CloseSession(sss.ScanSession))
            {
                MessageBox.Show("Session closed.", "Information");
                Close();
            }
        }

        private void radioUpper_CheckedChanged(object sender, EventArgs e)
        {
            // Since it is a check changed, only need one event to check both
            checkCamelToSnake.Enabled = radioUpper.Checked;
        }

        private void radioLower_CheckedChanged(object sender, EventArgs e)
        {
            checkCamelToSnake.Enabled = radioUpper.Checked;
        }

        private void FormScanModel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Utils.InvokeHelp("scandatamodel.html");
            }
        }

        private void tabScan_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabScan.SelectedTab == tabGathering)
            {
                // Escape triggers the Close button of the tab being shown.
                this.CancelButton = buttonClose1;
            }
            else
            {
                this.CancelButton = buttonClose;
            }
        }

        private void buttonResetObjects_Click(object sender, EventArgs e)
        {
            // Returns to the default proximity from the settings box and clusters again,
            // discarding manual edits to this image.
            proximityPercent = (int)numericUpDownProximity.Value;
            labelProximity.Text = proximityPercent.ToString() + "%";
            ClusterizeCurrentImage(true);
        }

        private void pictureScan_Paint(object sender, PaintEventArgs e)
        {
            //Draw on the picture box directly ------------------------------------
            foreach (ScannedObject scannedObject in scannedObjects.items)
            {
                using var pen = new Pen(Blue, 3);

                // Document coordinates become pixels by x * Width / docX, the inverse of the
                // scaling in MouseUp, so boxes follow the picture as it stretches.
                int x1 = ToInt32(scannedObject.x1 * pictureScan.Width / scanningMap.docX);
                int y1 = ToInt32(scannedObject.y1 * pictureScan.Height / scanningMap.docY);
                int x2 = ToInt32(scannedObject.x2 * pictureScan.Width / scanningMap.docX);
                int y2 = ToInt32(scannedObject.y2 * pictureScan.Height / scanningMap.docY);

                var rect = new Rectangle(x1, y1, x2 - x1, y2 - y1);
                e.Graphics.DrawRectangle(pen, rect);
            }

            if (startDrawing)
            {
                // The drag rectangle is normalized the same way as in MouseUp, so what is drawn in
                // red matches what will be added.
                int x1 = Min(drawFromX, drawToX);
                int y1 = Min(drawFromY, drawToY);

                int x2 = Max(drawFromX, drawToX);
                int y2 = Max(drawFromY, drawToY);

                using var pen = new Pen(Red, 3);
                var rect = new Rectangle(x1, y1, x2 - x1, y2 - y1);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }


        #region darkmode
        private void ConfigureDarkMode()
        {
            // darkMode comes from FormMain; when it is off the designer colors stay as they are.
            if (!darkMode)
            {
                return;
            }

            BackColor = DarkGray;
            pictureScan.BackColor = DarkGray;
            listImages.BackColor = ColorTranslator.FromHtml("#121212");
            listImages.ForeColor = ColorTranslator.FromHtml("#eeeeee");
            tabGathering.BackColor = DimGray;
            tabImages.BackColor = DimGray;
        }
        #endregion
    }
}
