/*
 * Builds an XML-like FILES section that describes each configured file path. For each entry it
 * expands environment variables, reads version and timestamp details if the file exists, and
 * appends one numbered element of value attributes. The finished text is returned only when a full
 * rescan is requested or InventoryComputer.SectionNeedsUpdate accepts it. Otherwise, and also when
 * the list is empty, the result is an empty string.
 */
using System;
using System.IO;

namespace Ralvorix.Remote.Core
{
    static class LSFile
    {
        public static string GetFiles(IConfig Config)
        {

            // An empty list skips the section entirely, so not even the FILES wrapper is emitted.
            if (Config.FileList.Count > 0)
            {
                string functionReturnValue = "<FILES>" + MyStrings.VbCrLf();
                Int32 i = 0;
                foreach (ScanFile f in Config.FileList)
                {
                    // The counter advances before the try, so entries are named l1, l2 and so on
                    // in list order. A file that throws still uses up its number, and the next
                    // entry keeps its own position.
                    i = i + 1;
                    try
                    {
                        // Every field starts as empty text, so a missing file still yields a full
                        // entry with Found set to 0 and only the expanded path filled in.
                        string found = "0";
                        String FilePathFull = "";
                        String FileVersion = "";
                        String CompanyName = "";
                        String FileSize = "";
                        String CreationDate = "";
                        String LastAccessed = "";
                        String LastModified = "";
                        // Expansion replaces %NAME% tokens from the environment, and the expanded
                        // path, not the configured one, is what gets reported.
                        FilePathFull = Environment.ExpandEnvironmentVariables(f.FileName);
                        if (System.IO.File.Exists(FilePathFull))
                        {
                            found = "1";
                            System.Diagnostics.FileVersionInfo oFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(FilePathFull);
                            FileVersion = oFileVersionInfo.FileVersion;
                            CompanyName = oFileVersionInfo.CompanyName;
                            System.IO.FileInfo oFileInfo = new System.IO.FileInfo(FilePathFull);
                            FileSize = oFileInfo.Length.ToString();
                            // Timestamps are local time written as fourteen digits, from year
                            // through seconds, on a 24-hour clock.
                            CreationDate = oFileInfo.CreationTime.ToString("yyyyMMddHHmmss");
                            LastAccessed = oFileInfo.LastAccessTime.ToString("yyyyMMddHHmmss");
                            LastModified = oFileInfo.LastWriteTime.ToString("yyyyMMddHHmmss");
                        }
                        // Each value is trimmed and XML-encoded before it goes inside a
                        // double-quoted attribute, one element per line.
                        functionReturnValue = functionReturnValue + "<l" + i + ">" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<Found value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(found))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<FilePathFull value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(FilePathFull))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<FileVersion value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(FileVersion))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<CompanyName value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(CompanyName))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<Filesize value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(FileSize))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<CreationDate value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(CreationDate))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<LastAccessed value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(LastAccessed))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "<LastModified value=\"" + MyStrings.XMLEncode(System.Convert.ToString(MyStrings.Trim(LastModified))) + "\"/>" + MyStrings.VbCrLf();
                        functionReturnValue = functionReturnValue + "</l" + i + ">" + MyStrings.VbCrLf();
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is logged and the loop moves on, so one unreadable
                        // entry does not drop the rest.
                        Logging.Log(ex);
                    }
                }
                functionReturnValue = functionReturnValue + "</FILES>" + MyStrings.VbCrLf();
                // Even a fully built section is discarded unless a full rescan is forced or the
                // change check asks for it.
                if (Config.NeedsFullRescan || InventoryComputer.SectionNeedsUpdate(functionReturnValue, "FILES"))
                {
                    return functionReturnValue;
                }

            }

            return "";
        }
    }


}
