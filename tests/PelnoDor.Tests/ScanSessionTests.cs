/*
 * Runs a scan session end to end: open a session for an account and user, upload a drawn picture,
 * read back its detail row and OCR analysis, group the recognized words, download the stored
 * image, update and delete the item, then close the session. Picture supplies the same two-word
 * bitmap to both tests. A random user name keeps each run's session apart from others. The second
 * test checks that a closed session refuses both uploads and deletes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using PelnoDor;
using Xunit;

namespace PelnoDor.Tests
{
    // Against the web functions stand-in (stubs/functions/start), which reads pictures with tesseract.
    public class ScanSessionTests
    {
        /// <summary>
        /// Writes CUSTOMER near the top left and ORDERS near the bottom right, far apart, so
        /// clustering can split them into separate groups.
        /// </summary>
        static Bitmap Picture()
        {
            var bitmap = new Bitmap(800, 300);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 36))
            {
                g.Clear(Color.White);
                g.DrawString("CUSTOMER", font, Brushes.Black, 40, 40);
                g.DrawString("ORDERS", font, Brushes.Black, 500, 200);
            }
            return bitmap;
        }

        [Fact]
        public void PictureUploadedIsReadClusteredAndServedBack()
        {
            // Eight hex characters of a fresh GUID make the user new on every run, so the counter
            // and detail rows start empty.
            string user = "scan" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ScanSessionStatus session = ScanSession.OpenSession("acct", user);
            Assert.NotEqual("", session.ScanSession);
            // Opening again for the same account and user must return the same session, not a
            // second one.
            Assert.Equal(session.ScanSession, ScanSession.OpenSession("acct", user).ScanSession);

            Assert.True(ScanSession.UploadImage(session.ScanSession, Picture(), "model.jpg").Result);
            // Counter counts the session's items: 1 after this upload, back to 0 after the delete
            // below.
            Assert.Equal(1, ScanSession.GetStatus(session.ScanSession).Counter);

            DataTable details = ScanSession.ReadDetails(session.ScanSession);
            DataRow row = details.Rows.Cast<DataRow>().Single();
            Assert.Equal("model.jpg", row["ORIGINAL_FILENAME"]);
            Assert.IsType<DateTime>(row["CREATION_DATETIME_UTC"]);
            var map = JsonConvert.DeserializeObject<ScanningMap>((string)row["OCR_ANALYSIS_JSON"]);
            Assert.Equal(800, map.docX);
            // Clustering runs locally on the deserialized map. The two words lie far apart, so
            // they come back in drawing order as groups 1 and 2.
            ScanningMap.ClusterizeTextsInGroups(map, 8);
            Assert.Equal(new[] { "CUSTOMER", "ORDERS" }, map.fields.Select(f => f.text));
            Assert.Equal(new[] { 1, 2 }, map.fields.Select(f => f.proximityGroup));

            string image = Path.GetTempFileName();
            // BLOB_NAME from the detail row names the stored image. A width of 800 shows the
            // served file keeps the uploaded size.
            new WebClient().DownloadFile("https://scanstore.example/scanned-images/" + row["BLOB_NAME"] + "?sas", image);
            using (var served = new Bitmap(image))
                Assert.Equal(800, served.Width);

            var update = new ScanSessionDetailsUpdate { ScanSession = session.ScanSession };
            update.ScanDetails.Add(new ScanSessionDetailsItem { ScanItem = Convert.ToInt32(row["SCAN_ITEM"]), ScannedObjects = "{\"items\":[]}", ProximityPercent = 12 });
            Assert.True(ScanSession.UpdateDetails(JsonConvert.SerializeObject(update)));
            // The value is compared as text so the check holds whatever numeric type the column
            // returns.
            Assert.Equal("12", ScanSession.ReadDetails(session.ScanSession).Rows[0]["PROXIMITY_PERCENT"].ToString());

            Assert.True(ScanSession.DeleteItems(session.ScanSession, row["SCAN_ITEM"].ToString(), 0));
            Assert.Equal(0, ScanSession.GetStatus(session.ScanSession).Counter);
            Assert.True(ScanSession.CloseSession(session.ScanSession));
        }

        [Fact]
        public void ClosedSessionTakesNoPicture()
        {
            ScanSessionStatus session = ScanSession.OpenSession("acct", "scan" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Assert.True(ScanSession.CloseSession(session.ScanSession));

            // After CloseSession, both calls report false instead of acting on the session.
            Assert.False(ScanSession.UploadImage(session.ScanSession, Picture(), "late.jpg").Result);
            Assert.False(ScanSession.DeleteItems(session.ScanSession, "1", 0));
        }
    }
}
