using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using LS;
using QRCoder;

/// <summary>
/// Code-behind of ~/QRCodes.aspx: the QR codes of the assets chosen in the QR code dialogs of the asset page and the asset
/// list (AssetActions.aspx qrcodesingle and qrcodes keep the assets and the hostname in the session). Each code holds the
/// asset's page on that hostname. single=1: JPG images, one per asset (several in a ZIP archive), named after the asset's
/// ID, name or serial number (type 1-3), size pixels a module, the asset's name below the code with showname=1.
/// Otherwise a PDF sheet of labels: document "CxR" labels a page (columns x rows), papertype 1 A4 or 2 Letter,
/// orientation 1 landscape or 2 portrait; a label holds the code and as its title the asset's ID, name or serial
/// number (type), the link with url=1, the text next to the code with textalign=1 (else below it), the title above
/// the code with titleposition=1. color: the codes' colour (hexadecimal RGB).
/// </summary>
public class QRCodes : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadAccess);
        string hostname = Session["qrcodehostname"] as string ?? "";
        if (!hostname.EndsWith("/"))
        {
            hostname += "/";
        }
        int type;
        int.TryParse(Request["type"], out type);
        var assets = new List<string[]>();
        foreach (int id in Session["qrcodeassets"] as List<int> ?? new List<int>())
        {
            foreach (DataRow row in DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssetCustom.Serialnumber FROM tblAssets
LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.AssetID = @id", DB.NewDBParameter("@id", id)).Rows)
            {
                string name = row["AssetName"].ToString(), serial = row["Serialnumber"].ToString();
                string title = type == 2 ? name : type == 3 && serial != "" ? serial : id.ToString(CultureInfo.InvariantCulture);
                assets.Add(new[] { hostname + "asset.aspx?AssetID=" + id, title, name });
            }
        }
        Color color;
        try
        {
            color = ColorTranslator.FromHtml("#" + Request["color"]);
        }
        catch (Exception)
        {
            color = Color.Black;
        }
        Response.Clear();
        if (Request["single"] == "1")
        {
            WriteImages(assets, color);
        }
        else
        {
            WriteLabels(assets, color);
        }
        Response.End();
    }

    private void WriteImages(List<string[]> assets, Color color)
    {
        int size;
        if (!int.TryParse(Request["size"], out size) || size < 1)
        {
            size = 3;
        }
        var images = new List<KeyValuePair<string, byte[]>>();
        foreach (string[] asset in assets)
        {
            using (Bitmap code = new QRCode(Matrix(asset[0])).GetGraphic(size, color, Color.White, true))
            using (var image = new Bitmap(code.Width, code.Height + (Request["showname"] == "1" ? 24 : 0)))
            using (Graphics graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(code, 0, 0, code.Width, code.Height);
                if (Request["showname"] == "1")
                {
                    graphics.DrawString(asset[2], font, Brushes.Black, new RectangleF(0, code.Height, code.Width, 24), new StringFormat { Alignment = StringAlignment.Center });
                }
                image.Save(stream, ImageFormat.Jpeg);
                images.Add(new KeyValuePair<string, byte[]>(string.Concat(asset[1].Split(Path.GetInvalidFileNameChars())) + ".jpg", stream.ToArray()));
            }
        }
        if (images.Count == 1)
        {
            Send("image/jpeg", images[0].Key, images[0].Value);
            return;
        }
        using (var stream = new MemoryStream())
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                foreach (KeyValuePair<string, byte[]> image in images)
                {
                    using (Stream entry = zip.CreateEntry(image.Key).Open())
                    {
                        entry.Write(image.Value, 0, image.Value.Length);
                    }
                }
            }
            Send("application/zip", "QRCodes.zip", stream.ToArray());
        }
    }

    private void WriteLabels(List<string[]> assets, Color color)
    {
        string[] document = (Request["document"] ?? "").Split('x');
        int columns, rows;
        if (document.Length != 2 || !int.TryParse(document[0], out columns) || !int.TryParse(document[1], out rows) || columns < 1 || rows < 1)
        {
            columns = 5;
            rows = 3;
        }
        double width = Request["papertype"] == "2" ? 612 : 595, height = Request["papertype"] == "2" ? 792 : 842;
        if (Request["orientation"] != "2")
        {
            double swap = width;
            width = height;
            height = swap;
        }
        bool beside = Request["textalign"] == "1", titleAbove = Request["titleposition"] == "1", url = Request["url"] == "1";
        double cellWidth = (width - 40) / columns, cellHeight = (height - 40) / rows;
        var pages = new List<string>();
        for (int first = 0; first == 0 || first < assets.Count; first += columns * rows)
        {
            var content = new StringBuilder(Pdf("{0} {1} {2} rg\n", color.R / 255.0, color.G / 255.0, color.B / 255.0));
            var text = new StringBuilder();
            for (int i = 0; i < columns * rows && first + i < assets.Count; i++)
            {
                string[] asset = assets[first + i];
                double left = 20 + i % columns * cellWidth + 4, top = height - 20 - i / columns * cellHeight - 4;
                var lines = new List<string>();
                text.Append(Pdf("q {0} {1} {2} {3} re W n\n", left - 4, top + 4 - cellHeight, cellWidth, cellHeight));
                if (titleAbove)
                {
                    text.Append(Text(left, top - 8, asset[1]));
                    top -= 10;
                }
                else
                {
                    lines.Add(asset[1]);
                }
                if (url)
                {
                    lines.Add(asset[0]);
                }
                double side = beside ? Math.Min(cellHeight - 8 - (titleAbove ? 10 : 0), cellWidth / 2 - 8) : Math.Min(cellWidth - 8, cellHeight - 8 - (titleAbove ? 10 : 0) - 10 * lines.Count);
                List<System.Collections.BitArray> matrix = Matrix(asset[0]).ModuleMatrix;
                double module = side / matrix.Count;
                for (int y = 0; y < matrix.Count; y++)
                {
                    for (int x = 0; x < matrix.Count; x++)
                    {
                        if (matrix[y][x])
                        {
                            content.Append(Pdf("{0} {1} {2} {2} re\n", left + x * module, top - (y + 1) * module, module));
                        }
                    }
                }
                content.Append("f\n");
                for (int line = 0; line < lines.Count; line++)
                {
                    text.Append(beside ? Text(left + side + 4, top - 8 - 10 * line, lines[line]) : Text(left, top - side - 8 - 10 * line, lines[line]));
                }
                text.Append("Q\n");
            }
            pages.Add(content.Append("0 0 0 rg\n").Append(text).ToString());
        }
        // The document: catalog (1), pages (2), font (3), then each page and its content.
        var objects = new List<string>
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
        };
        foreach (string page in pages)
        {
            objects.Add(Pdf("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>", width, height, objects.Count + 2));
            objects.Add("<< /Length " + page.Length + " >>\nstream\n" + page + "endstream");
        }
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
        offsets.ForEach(offset => pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n"));
        pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
        Send("application/pdf", "QRCodes.pdf", Encoding.GetEncoding(28591).GetBytes(pdf.ToString()));
    }

    private static QRCodeData Matrix(string link)
    {
        return new QRCodeGenerator().CreateQrCode(link, QRCodeGenerator.ECCLevel.L);
    }

    /// <summary>
    /// A line of 7 point Helvetica at (x, y); the text in Latin-1, one byte a character as the document is written.
    /// </summary>
    private static string Text(double x, double y, string line)
    {
        string latin = Encoding.GetEncoding(28591).GetString(Encoding.GetEncoding(28591).GetBytes(line));
        return Pdf("BT /F1 7 Tf {0} {1} Td (", x, y) + latin.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj ET\n";
    }

    private static string Pdf(string format, params object[] values)
    {
        return string.Format(CultureInfo.InvariantCulture, format, values.Select(v => v is double ? ((double)v).ToString("0.##", CultureInfo.InvariantCulture) : v).ToArray());
    }

    private void Send(string contentType, string fileName, byte[] data)
    {
        Response.ContentType = contentType;
        Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName.Replace("\"", "") + "\"");
        Response.BinaryWrite(data);
    }
}
