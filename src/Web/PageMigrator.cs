/*
 * Carries records from a SQLite source database into a SQL Server or SQL Server Compact database
 * opened by RunMigration, and copies image files into a target folder. RunMigration first runs one
 * statement against the source file. It then records a starting value for ten tables in maxIds and
 * reads four source tables. Six phases follow in a fixed order: files, specimens, acquisitions,
 * images, notes, and a second acquisition pass. Each phase fills an id dictionary that later
 * phases read through LookupId, GetAcquisitionId and GetSpecimenId. If any phase fails, the user
 * may choose Rollback, which runs one statement per table using the values in maxIds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Holds per-run state in instance fields, so one instance should run one migration at a time.
/// RunMigration clears the id dictionaries at its start, and each phase reads the dictionaries
/// filled by the phases before it.
/// </summary>
internal sealed class PageMigrator
{

  #region fields
  /// <summary>
  /// Maps source file-row ids to target ids. The file phase fills it, and every later phase reads
  /// it through LookupId, which returns 0 for an id with no entry.
  /// </summary>
  private Dictionary<int, int> fileIdMap = new Dictionary<int, int>();
  /// <summary>
  /// Maps source ids to target ids for image rows. The image phase adds entries, and the final
  /// acquisition pass overwrites entries under its own keys.
  /// </summary>
  private Dictionary<int, int> imageIdMap = new Dictionary<int, int>();
  /// <summary>
  /// Filled by the first acquisition phase. GetAcquisitionId reads it in the image, note and final
  /// phases, so those phases depend on that phase having run.
  /// </summary>
  private Dictionary<int, int> acquisitionIdMap = new Dictionary<int, int>();
  /// <summary>
  /// Keyed by the string read from the source row's specimen column. GetSpecimenId turns a missing
  /// key into 1.
  /// </summary>
  private Dictionary<string, int> specimenIdMap = new Dictionary<string, int>();
  /// <summary>
  /// Holds one value per table key, recorded by ReadMaxId before any rows are written.
  /// RollbackTable reads it to decide what a rollback affects.
  /// </summary>
  private Dictionary<string, int> maxIds = new Dictionary<string, int>();
  private DataTable fileTable;
  private DataTable noteTable;
  private DataTable acquisitionTable;
  private DataTable imageTable;
  /// <summary>
  /// Holds 45 entries. The specimen phase copies this list and picks from the copy at random. The
  /// pool itself is never changed, so each run and each refill starts from all 45.
  /// </summary>
  private List<string> guidPool = new List<string> { StringResolver.qm(968276084), StringResolver.qm(968275987), StringResolver.qm(968276003), StringResolver.qm(968276023), StringResolver.qm(968276190), StringResolver.qm(968276207), StringResolver.qm(968276211), StringResolver.qm(968276096), StringResolver.qm(968276112), StringResolver.qm(968276159), StringResolver.qm(968263500), StringResolver.qm(968263506), StringResolver.qm(968263547), StringResolver.qm(968263427), StringResolver.qm(968263440), StringResolver.qm(968263487), StringResolver.qm(968263623), StringResolver.qm(968263636), StringResolver.qm(968263652), StringResolver.qm(968263567), StringResolver.qm(968263574), StringResolver.qm(968263591), StringResolver.qm(968263246), StringResolver.qm(968263252), StringResolver.qm(968263288), StringResolver.qm(968263171), StringResolver.qm(968263190), StringResolver.qm(968263224), StringResolver.qm(968263373), StringResolver.qm(968263377), StringResolver.qm(968263419), StringResolver.qm(968263306), StringResolver.qm(968263323), StringResolver.qm(968263343), StringResolver.qm(968263358), StringResolver.qm(968262984), StringResolver.qm(968262993), StringResolver.qm(968263015), StringResolver.qm(968263028), StringResolver.qm(968262917), StringResolver.qm(968262952), StringResolver.qm(968262974), StringResolver.qm(968263117), StringResolver.qm(968263133), StringResolver.qm(968263148) };
  private AppConfig.StatusCallback statusCallback;
  /// <summary>
  /// Set once per run from the ConnectTarget result, or to true when AppConfig.ja is false. It
  /// gates both the copying of image files and the folder text in the image status message.
  /// </summary>
  private bool copyFiles;
  /// <summary>
  /// Any phase that catches an exception sets this flag. After the last phase, the flag decides
  /// whether the user is offered a rollback.
  /// </summary>
  private bool hasErrors;
  /// <summary>
  /// Static, so every PageMigrator instance shares it. ReadMaxId, GetOrCreateMapping, StoreFile and
  /// RollbackTable use it rather than the per-run conn2.
  /// </summary>
  private static IDbConnection localConnection = null;
  #endregion


  #region constructor
  /// <summary>
  /// The callback is invoked by every status report, so a null callback makes the first
  /// ReportStatus throw NullReferenceException.
  /// </summary>
  internal PageMigrator(AppConfig.StatusCallback operationStatus)
  {
    statusCallback = operationStatus;
  }
  #endregion


  #region public methods
  /// <summary>
  /// Runs a query on a connection that the caller has already opened, and returns a new DataTable.
  /// The caller keeps ownership of the connection.
  /// </summary>
  public DataTable ExecuteQuery(SQLiteConnection conn, string sql, SQLiteParameter[] parms)
  {
    DataTable dataTable = new DataTable();
    var adapter = new SQLiteDataAdapter();
    adapter.SelectCommand = new SQLiteCommand(sql, conn);
    // 0 is the ADO.NET value for no time limit, so long source reads are not cut off.
    adapter.SelectCommand.CommandTimeout = 0;
    // Each parameter is copied into a new SQLiteParameter by name and value, so the caller's array
    // objects are never attached to this command. A null array throws here, and the callers pass
    // empty arrays.
    foreach (SQLiteParameter p in parms)
      adapter.SelectCommand.Parameters.Add(new SQLiteParameter(p.ParameterName, p.Value));
    // Fill errors are passed on to the caller after the adapter is released.
    try { dataTable = new DataTable(); adapter.Fill(dataTable); }
    catch (Exception) { adapter.Dispose(); throw; }
    // The adapter is released on both paths: here on success, and in the catch above before the
    // rethrow.
    adapter.Dispose(); adapter = null;
    return dataTable;
  }
  /// <summary>
  /// Opens its own SQLite connection to the given file for one query. The qm text is placed in
  /// front of the caller's SQL, whereas QueryRaw passes the SQL unchanged. The using block disposes
  /// the connection even if Open or the query throws.
  /// </summary>
  public DataTable QueryDatabase(string remoteDb, string sql)
  {
    DataTable dataTable;
    using (SQLiteConnection conn = new SQLiteConnection())
    {
      conn.ConnectionString = StringResolver.qm(968263158) + remoteDb + StringResolver.qm(968263067);
      conn.Open();
      dataTable = ExecuteQuery(conn, StringResolver.qm(968263084) + sql, new SQLiteParameter[0]);
      conn.Close();
    }
    return dataTable;
  }
  /// <summary>
  /// Same as QueryDatabase except that the SQL is run exactly as given, with no prefix.
  /// </summary>
  public DataTable QueryRaw(string remoteDb, string sql)
  {
    DataTable dataTable;
    using (SQLiteConnection conn = new SQLiteConnection())
    {
      conn.ConnectionString = StringResolver.qm(968263158) + remoteDb + StringResolver.qm(968263067);
      conn.Open();
      dataTable = ExecuteQuery(conn, sql, new SQLiteParameter[0]);
      conn.Close();
    }
    return dataTable;
  }
  /// <summary>
  /// Forwards a message, a count and an id string to the callback supplied to the constructor.
  /// </summary>
  public void ReportStatus(string tableName, int total, string threadId)
  {
    statusCallback.Invoke(tableName, total, threadId);
  }
  /// <summary>
  /// Source rows are read from sourceDb and written through conn2. Image files are read from
  /// sourceFolder, under per-id subfolders, and copied into targetFolder. Each phase has its own
  /// try, so a failure in one phase is reported, sets hasErrors, and the remaining phases still
  /// run.
  /// </summary>
  public void RunMigration(DbExecutor executor, string sourceDb, string sourceFolder, string targetFolder, string sessionId, ProgressBar pb)
  {
    // When AppConfig.ja is set, both AppConfig.jd and the DataUtil.gy result must be non-blank.
    // Otherwise the method reports and returns before any connection is opened.
    if (AppConfig.ja)
      if (string.IsNullOrWhiteSpace(AppConfig.jd) || string.IsNullOrWhiteSpace(DataUtil.gy(AppConfig.je)))
      {
        ReportStatus(StringResolver.qm(968263095), 0, StringResolver.qm(968273809)); return;
      }

    // The four id maps are cleared here so that a second run on the same instance does not hit
    // duplicate keys in Add. maxIds is cleared later, just before it is filled.
    hasErrors = false; fileIdMap.Clear(); imageIdMap.Clear(); acquisitionIdMap.Clear(); specimenIdMap.Clear();

    // iProgBase is the next count at which the progress bar is redrawn. With 250 rows, the bar
    // moves to 101 after the 101st row and to 201 after the 201st.
    int iCount = 0, iProgBase = 100;
    bool bMergeDb = false;
    IDbConnection conn2 = null;

    // Stays -1 when AppConfig.ja is false. The finally block uses -1 to know that ConnectTarget
    // never ran.
    int iAclId = -1;
    // The connection is opened outside the try below, so an Open failure leaves RunMigration by
    // exception rather than through a status report.
    if (ProviderSettings.bl) { conn2 = new System.Data.SqlClient.SqlConnection(ServerConfig.dl); conn2.Open(); }
    else { conn2 = new System.Data.SqlServerCe.SqlCeConnection(CeConfig.ck); conn2.Open(); }
    try
    {
      if (AppConfig.ja)
      {
        iAclId = ConnectTarget(targetFolder);
        // The ConnectTarget results 0 and 1219 enable file copying. ConnectTarget also returns 0
        // when its call throws.
        if (iAclId == 0 || iAclId == 1219) copyFiles = true;
        else copyFiles = false;
      }
      else copyFiles = true;

      // A missing source file only produces a status report. bMergeDb stays false, so none of the
      // phases run and conn2 is closed in the final else.
      if (File.Exists(sourceDb))
      {
        SQLiteConnection connClient = new SQLiteConnection(StringResolver.qm(968262761) + sourceDb + StringResolver.qm(968262780));
        string mergeQuery = StringResolver.qm(968262684);
        ReportStatus(StringResolver.qm(968262714), 0, StringResolver.qm(968262864));
        connClient.Open();
        SQLiteCommand mergeCommand1 = new SQLiteCommand(mergeQuery, connClient);
        // Runs a single statement on the source file before any reads. Only if it succeeds does
        // bMergeDb allow the phases to start.
        mergeCommand1.ExecuteNonQuery(); mergeCommand1.Dispose();
        connClient.Close();
        bMergeDb = true;
        ReportStatus(StringResolver.qm(968262892), 1, StringResolver.qm(968262798));
      }
      else
        ReportStatus(StringResolver.qm(968262810), 0, StringResolver.qm(968273809));
    }
    catch (Exception ex)
    {
      // Any failure in opening or running the source statement, or in ConnectTarget's caller path,
      // ends up here and cancels all phases.
      ReportStatus(StringResolver.qm(968262823) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809)); bMergeDb = false;
    }

    if (bMergeDb)
    {
      try
      {
        // Each ReadMaxId call records the key and column pair that one RollbackTable call in
        // Rollback later reads. A call that fails leaves its key absent. Several of these queries
        // are also the ones rerun after inserts to read the newest id.
        maxIds.Clear();
        ReadMaxId(StringResolver.qm(968262476), StringResolver.qm(968262492), StringResolver.qm(968262430), executor);
        ReadMaxId(StringResolver.qm(968262441), StringResolver.qm(968262456), StringResolver.qm(968262655), executor);
        ReadMaxId(StringResolver.qm(968262537), StringResolver.qm(968262552), StringResolver.qm(968262237), executor);
        ReadMaxId(StringResolver.qm(968262254), StringResolver.qm(968262256), StringResolver.qm(968262336), executor);
        ReadMaxId(StringResolver.qm(968262357), StringResolver.qm(968262373), StringResolver.qm(968262311), executor);
        ReadMaxId(StringResolver.qm(968262322), StringResolver.qm(968261954), StringResolver.qm(968261900), executor);
        ReadMaxId(StringResolver.qm(968261919), StringResolver.qm(968261920), StringResolver.qm(968262135), executor);
        ReadMaxId(StringResolver.qm(968262020), StringResolver.qm(968262055), StringResolver.qm(968261656), executor);
        ReadMaxId(StringResolver.qm(968261669), StringResolver.qm(968261685), StringResolver.qm(968261879), executor);
        ReadMaxId(StringResolver.qm(968261762), StringResolver.qm(968261776), StringResolver.qm(968265552), executor);

        ReportStatus(StringResolver.qm(968265571), 0, StringResolver.qm(968262864));
        // All four source tables are read before any phase starts. A failure here skips every
        // phase and goes to the outer catch, which offers a rollback.
        fileTable = QueryDatabase(sourceDb, StringResolver.qm(968265483));
        noteTable = QueryDatabase(sourceDb, StringResolver.qm(968265479));
        acquisitionTable = QueryDatabase(sourceDb, StringResolver.qm(968265517));
        imageTable = QueryDatabase(sourceDb, StringResolver.qm(968265535));

        try
        {
          // An empty file table skips this phase, and fileIdMap stays empty. Every later LookupId
          // against it then returns 0.
          if (fileTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968265672), 0, StringResolver.qm(968262864));
            pb.Maximum = fileTable.Rows.Count;
            foreach (DataRow dr in fileTable.Rows)
            {
              // System.Data.SQLite returns integer columns as long. Field<long> throws on a
              // database null, and Convert.ToInt32 throws OverflowException for values outside the
              // int range.
              int sourceId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968265680)));
              int destinationId = 0;
              // This query runs again for every source row rather than once before the loop. The
              // first target row whose column text equals the source text with == (ordinal,
              // case-sensitive) supplies the existing id.
              DataTable dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968265711));
              bool isExist = false;
              foreach (DataRow drd in dt.Rows)
              {
                if (dr.Field<string>(StringResolver.qm(968265606)) == drd.Field<string>(StringResolver.qm(968265606)))
                {
                  isExist = true;
                  destinationId = drd.Field<int>(StringResolver.qm(968262430));
                  break;
                }
              }
              if (isExist == false)
              {
                int random;
                string randomString;
                // Draws values until one is not already in the first column of the query result
                // below. The result is read once per row, so a clash can only be with rows already
                // present when that query ran.
                using (RNGCryptoServiceProvider rnd3 = new RNGCryptoServiceProvider())
                {
                  dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968265618));
                  byte[] rnd3bytes = new byte[4];
                  bool bContinue;
                  do
                  {
                    rnd3.GetBytes(rnd3bytes);
                    uint r3 = BitConverter.ToUInt32(rnd3bytes, 0);
                    // Scales the 32-bit value onto 0 through 16777216 and truncates. For example,
                    // r3 = 1073741823 gives 16777216 × 0.25 minus a tiny amount, which is 4194303.
                    // Only r3 = UInt32.MaxValue reaches 16777216, so the range test below never
                    // fails and only a clash repeats the loop.
                    random = (int)(0 + (double)(16777216) * (r3 / (double)(UInt32.MaxValue)));
                    randomString = string.Format(StringResolver.qm(968265298), random);
                    bool isRandomExist = false;
                    foreach (DataRow drd in dt.Rows)
                    {
                      if (randomString == drd.ItemArray[0].ToString())
                      {
                        isRandomExist = true;
                        break;
                      }
                    }
                    bContinue = (random < 0 || random > 16777216) || (isRandomExist);
                  } while (bContinue);
                }

                // The values come from the source row: the text that was compared above, the
                // random string, two columns joined with a qm separator, and one more column.
                executor.__n81f913a9583bb5a535c259d9(conn2,
                  StringResolver.qm(968265324) + 1 + StringResolver.qm(968265370) + 1 + StringResolver.qm(968265362),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968265386), dr.Field<string>(StringResolver.qm(968265606))),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968265381), randomString),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968265035), dr.Field<string>(StringResolver.qm(968265031)) + StringResolver.qm(968265046) + dr.Field<string>(StringResolver.qm(968265070))),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968265086), dr.Field<string>(StringResolver.qm(968264970))));

                // Reruns the query that ReadMaxId used for this table, and takes its first row as
                // the new row's id. An empty result throws and ends the phase.
                dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968262492));
                int tmpId = dt.Rows[0].Field<int>(StringResolver.qm(968262430));
                // Add throws ArgumentException on a repeated source id, which would end this phase
                // through the catch below with the remaining rows unmapped.
                fileIdMap.Add(sourceId, tmpId);
              }
              else
                fileIdMap.Add(sourceId, destinationId);
              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968264967), 1, StringResolver.qm(968262798));
          }
          else
            ReportStatus(StringResolver.qm(968265000), 1, StringResolver.qm(968273809));
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968265155) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        // Resets the bar and the redraw threshold so that the next phase counts from zero.
        pb.Value = 0; iCount = 0; iProgBase = 100;

        try
        {
          // This phase is gated on the acquisition table, but it iterates a separate raw query of
          // the source.
          if (acquisitionTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968265187), 0, StringResolver.qm(968262864));
            DataTable dt = QueryRaw(sourceDb, StringResolver.qm(968265101));
            string lastGuid = string.Empty;
            pb.Maximum = dt.Rows.Count;
            // The copy shrinks as clashing entries are removed. It is made once for the whole
            // phase, so removals carry over from one source row to the next.
            List<string> guidList = new List<string>(guidPool);
            foreach (DataRow dr in dt.Rows)
            {
              // Reruns for every source row. A match sets lastGuid to the stored text, and that
              // text is used in the lookup at the second branch below.
              DataTable existing = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264780));
              bool isSpecimenGuidExist = false;
              foreach (DataRow drd in existing.Rows)
              {
                if (dr.Field<string>(StringResolver.qm(968264706)) == drd.ItemArray[0].ToString())
                {
                  isSpecimenGuidExist = true; lastGuid = drd.ItemArray[0].ToString(); break;
                }
              }
              // Only a non-empty value that is not yet in the target reaches this insert branch. A
              // null or empty value takes neither branch and adds nothing to specimenIdMap.
              if ((dr.Field<string>(StringResolver.qm(968264706)) != null &&
                  dr.Field<string>(StringResolver.qm(968264706)) != string.Empty) && isSpecimenGuidExist == false)
              {
                existing = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968262256));
                int tmpId;
                // tmpId is one more than the first row's value from the max-id query, or 0 when
                // that query returns no rows.
                if (existing.Rows.Count > 0)
                  tmpId = existing.Rows[0].Field<int>(StringResolver.qm(968262336)) + 1;
                else
                  tmpId = 0;

                object specimenParentId;
                try
                {
                  // An unmapped file id reaches GetOrCreateMapping as 0. Any exception there gives
                  // DBNull.Value, so the insert receives a database null instead of failing the
                  // row.
                  specimenParentId = GetOrCreateMapping(executor, LookupId(Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264723))), fileIdMap));
                }
                catch
                {
                  specimenParentId = DBNull.Value;
                }
                lastGuid = dr.Field<string>(StringResolver.qm(968264706));
                int random; string randomString;
                using (RNGCryptoServiceProvider rnd2 = new RNGCryptoServiceProvider())
                {
                  existing = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264737));
                  byte[] rnd3bytes = new byte[4];
                  int breakpoint = 0; bool bContinue;
                  do
                  {
                    rnd2.GetBytes(rnd3bytes);
                    uint r3 = BitConverter.ToUInt32(rnd3bytes, 0);
                    // Picks an index from 0 to Count - 1. With all 45 entries, the multiplier is
                    // 44, and r3 at half of UInt32.MaxValue gives index 22.
                    random = (int)(0 + (double)(guidList.Count - 1) * (r3 / (double)(UInt32.MaxValue)));
                    randomString = guidList[random];
                    bool isExistSpecimenGuid = false;
                    // Once the copy has been emptied and refilled, breakpoint is 1 and the
                    // existing rows are no longer checked. The next pick is then accepted, so the
                    // loop cannot run forever when all 45 entries clash.
                    if (existing.Rows != null && breakpoint == 0)
                      foreach (DataRow drd in existing.Rows)
                      {
                        if (randomString == drd.ItemArray[0].ToString())
                        {
                          isExistSpecimenGuid = true;
                          guidList.Remove(randomString);
                          // When entries remain after removing the clashing one, the loop draws
                          // again from the smaller list. Only when the list empties does it refill
                          // from guidPool and stop checking.
                          if (guidList.Count != 0) break;
                          breakpoint = 1;
                          guidList = new List<string>(guidPool);
                          break;
                        }
                      }
                    bContinue = (random < 0 || random > guidList.Count - 1) || (isExistSpecimenGuid);

                  } while (bContinue);
                }

                executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264943) + 1 + StringResolver.qm(968265370)
                  + 1 + StringResolver.qm(968265370) + 1 + StringResolver.qm(968265362),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264450), tmpId),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264477), lastGuid),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264490), randomString),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264485), specimenParentId));

                existing = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968262256));
                // The new row's id is taken from the same max-id query used for tmpId. Add throws
                // if the same source value appears twice, which ends the phase.
                specimenIdMap.Add(lastGuid, existing.Rows[0].Field<int>(StringResolver.qm(968262336)));
              }

              if ((dr.Field<string>(StringResolver.qm(968264706)) != null &&
                  dr.Field<string>(StringResolver.qm(968264706)) != string.Empty) && isSpecimenGuidExist)
              {
                // An existing value is looked up by its text, and the first row's id is recorded.
                // An empty result throws IndexOutOfRangeException into the catch below.
                existing = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264651),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264477), lastGuid));

                specimenIdMap.Add(lastGuid, existing.Rows[0].Field<int>(StringResolver.qm(968262336)));
              }
              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968264581), 1, StringResolver.qm(968262798));
          }
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968264608) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        pb.Value = 0; iCount = 0; iProgBase = 100;

        try
        {
          // This pass requires the file and specimen phases to have filled fileIdMap and
          // specimenIdMap. Missing entries become 0 for files and 1 for specimens rather than
          // errors.
          if (acquisitionTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968264282), 0, StringResolver.qm(968262864));
            pb.Maximum = acquisitionTable.Rows.Count;
            foreach (DataRow dr in acquisitionTable.Rows)
            {
              int sourceId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968265680)));
              string extName = dr.Field<string>(StringResolver.qm(968264288));
              int extAppVer = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264307)));
              int sourceRef = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264204)));
              object parentId;
              try { parentId = GetOrCreateMapping(executor, LookupId(Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264723))), fileIdMap)); }
              catch { parentId = DBNull.Value; }
              // GetSpecimenId returns 1 both for a null value and for one that the specimen phase
              // never mapped.
              int specimenId = GetSpecimenId(dr.Field<string>(StringResolver.qm(968264706)));
              // The extension version goes through MapKindNumber and the extension name through
              // MapSourceKind, so values outside their known sets become 2.
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264211) + 1 + StringResolver.qm(968264033),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264053), dr.Field<string>(StringResolver.qm(968263942))),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263952), MapKindNumber(extAppVer)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263968), MapSourceKind(extName)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263989), LookupId(sourceRef, fileIdMap)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264155), parentId),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264168), specimenId));
              // Reads the newest id with the query recorded for this table in ReadMaxId. The
              // result is stored under the source id, and the two statements below use it.
              DataTable dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968262552));
              acquisitionIdMap.Add(sourceId, dt.Rows[0].Field<int>(StringResolver.qm(968262237)));

              // Looks up a value for the caller's sessionId. An empty result throws and ends the
              // phase.
              dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264188),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264122), sessionId));
              int tmp1 = dt.Rows[0].Field<int>(StringResolver.qm(968262311));
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968264118) + acquisitionIdMap[sourceId] + StringResolver.qm(968265370) + tmp1 + StringResolver.qm(968265362));
              // parentId is either a boxed int or DBNull.Value, never null. A failed mapping
              // therefore puts an empty string into the statement below, because DBNull's ToString
              // is empty.
              string timeVal = parentId != null ? parentId.ToString() : null;
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968263804) + acquisitionIdMap[sourceId] + StringResolver.qm(968265370) + timeVal + StringResolver.qm(968265362));

              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968263730), 1, StringResolver.qm(968262798));
          }
          else
            ReportStatus(StringResolver.qm(968263897), 1, StringResolver.qm(968273809));
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968263922) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        pb.Value = 0; iCount = 0; iProgBase = 100;

        try
        {
          if (imageTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968263831), 0, StringResolver.qm(968262864));
            // Chooses the extra text for this phase's final status message, which is empty when
            // files are not copied.
            string dirStr = copyFiles ? StringResolver.qm(968267596) : string.Empty;

            pb.Maximum = imageTable.Rows.Count;
            foreach (DataRow dr in imageTable.Rows)
            {
              int sourceId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968265680)));
              // The value read from this column is passed to GetAcquisitionId, and it also names
              // the per-id subfolder in the image path below.
              int specimenId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968267605)));
              int acqId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264204)));
              // capDate passes through MapCaptureMode, so a null or unknown value is stored as 2.
              string collDate = dr.Field<string>(StringResolver.qm(968267621));
              string capDate = dr.Field<string>(StringResolver.qm(968267634));
              string registrationGuidStr = dr.Field<string>(StringResolver.qm(968267527));
              string extension = dr.Field<string>(StringResolver.qm(968267553));
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968267723),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267698), GetAcquisitionId(specimenId)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263989), LookupId(acqId, fileIdMap)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267330), collDate),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267346), MapCaptureMode(capDate)));
              DataTable dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968261954));
              // Add throws on a repeated source id. The phase then stops, and later image rows are
              // not written.
              imageIdMap.Add(sourceId, dt.Rows[0].Field<int>(StringResolver.qm(968261900)));
              // A file is copied only when both registration values are present and copying is
              // enabled. Otherwise the image row is written without a stored file.
              if (registrationGuidStr != null && extension != null && copyFiles)
              {
                int registrationType;
                // The path joins the source folder, the id column, the source id, a qm separator
                // and the extension. FileMode.Open throws for a missing file, which ends the whole
                // image phase.
                using (FileStream imageStream = new FileStream(sourceFolder + StringResolver.qm(968273905) + specimenId + StringResolver.qm(968273905) + sourceId + StringResolver.qm(968267374) + extension, FileMode.Open))
                  registrationType = StoreFile(imageStream, targetFolder, executor);
                executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968267366) + 0 + StringResolver.qm(968265362),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267504), registrationType),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267394), imageIdMap[sourceId]),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267420), registrationGuidStr),
                  executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267427), extension));
              }

              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968267443) + dirStr + StringResolver.qm(968267075), 1, StringResolver.qm(968262798));
          }
          else
            ReportStatus(StringResolver.qm(968267090), 1, StringResolver.qm(968273809));
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968267034) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        pb.Value = 0; iCount = 0; iProgBase = 100;

        try
        {
          if (noteTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968267214), 0, StringResolver.qm(968262864));
            pb.Maximum = noteTable.Rows.Count;
            foreach (DataRow dr in noteTable.Rows)
            {
              // Reads the same source column that the image phase uses and resolves it through
              // acquisitionIdMap. Unmapped ids become 0.
              int noteId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968267605)));
              int note = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968267244)));
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968267262) + 1 + StringResolver.qm(968265362),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968267698), GetAcquisitionId(noteId)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266833), LookupId(note, fileIdMap)));
              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968266851), 1, StringResolver.qm(968262798));
          }
          else
            ReportStatus(StringResolver.qm(968266754), 1, StringResolver.qm(968273809));
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968266803) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        pb.Value = 0; iCount = 0; iProgBase = 100;

        try
        {
          if (acquisitionTable.Rows.Count != 0)
          {
            ReportStatus(StringResolver.qm(968266984), 0, StringResolver.qm(968262864));
            pb.Maximum = acquisitionTable.Rows.Count;
            foreach (DataRow dr in acquisitionTable.Rows)
            {
              // This second pass over the acquisition table reuses the ids that the first pass
              // recorded in acquisitionIdMap. Running it before that pass would give 0 for every
              // GetAcquisitionId call.
              int sourceId = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968265680)));
              string extName = dr.Field<string>(StringResolver.qm(968264288));
              int extAppVer = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264307)));
              int sourceRef = Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264204)));
              object parentId;
              try { parentId = GetOrCreateMapping(executor, LookupId(Convert.ToInt32(dr.Field<long>(StringResolver.qm(968264723))), fileIdMap)); }
              catch { parentId = DBNull.Value; }
              // Field<DateTime> throws on a database null. The value is later put into the
              // statement with DateTime's default ToString, which uses the current culture's
              // format.
              DateTime dt1 = dr.Field<DateTime>(StringResolver.qm(968266998));
              string rdspCode = dr.Field<string>(StringResolver.qm(968266885));
              int specimenId = GetSpecimenId(dr.Field<string>(StringResolver.qm(968264706)));

              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968266919) + 3 + StringResolver.qm(968265362),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266518), GetAcquisitionId(sourceId)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263989), LookupId(sourceRef, fileIdMap)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266540), rdspCode));
              DataTable dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968261954));
              // Indexer assignment, unlike Add, replaces any existing entry under this key,
              // including one written by the image phase for the same id number.
              imageIdMap[sourceId] = dt.Rows[0].Field<int>(StringResolver.qm(968261900));
              // The id read just above is passed as a parameter, together with the same mapped
              // file, acquisition, specimen and parent values used in the first pass.
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968266551) + dt1 + StringResolver.qm(968266328) + 13 + StringResolver.qm(968265370) + 1 + StringResolver.qm(968266327) + 1 + StringResolver.qm(968266244),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968263989), LookupId(sourceRef, fileIdMap)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266518), GetAcquisitionId(sourceId)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266290), MapSourceKind(extName)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266439), specimenId),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266453), MapKindNumber(extAppVer)),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968264155), parentId),
                executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968266493), imageIdMap[sourceId]));
              // Reads the newest value with the query recorded for this table, and puts it into
              // the next statement as text.
              dt = executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968261776));
              int maxAnnoId = dt.Rows[0].Field<int>(StringResolver.qm(968265552));
              executor.__n81f913a9583bb5a535c259d9(conn2, StringResolver.qm(968266382) + maxAnnoId + StringResolver.qm(968266400));
              iCount++;
              if (iCount > iProgBase)
              {
                pb.Value = iCount; iProgBase += 100;
              }
            }
            ReportStatus(StringResolver.qm(968266060), 1, StringResolver.qm(968262798));
          }
          else
            ReportStatus(StringResolver.qm(968266091), 1, StringResolver.qm(968273809));
        }
        catch (Exception ex)
        {
          ReportStatus(StringResolver.qm(968265996) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
          hasErrors = true;
        }
        // Reached after all six phases, whichever of them failed. Only the user's Yes triggers
        // Rollback, and No leaves the written rows in place.
        if (hasErrors)
        {
          pb.Value = 0; iCount = 0; iProgBase = 100;
          ReportStatus(StringResolver.qm(968266017), 0, StringResolver.qm(968273809));
          if (MessageBox.Show(
            StringResolver.qm(968266191),
            StringResolver.qm(968266120), MessageBoxButtons.YesNo)
            == DialogResult.Yes)
            Rollback(executor);
        }
        else
        {
          // Success sets the bar to its current Maximum, which is the row count of the last phase
          // that ran.
          pb.Value = pb.Maximum; ReportStatus(StringResolver.qm(968266129), 0, StringResolver.qm(968262798));
          MessageBox.Show(StringResolver.qm(968266174), StringResolver.qm(968265845),
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      catch (Exception ex)
      {
        // Catches failures outside the phase blocks, such as reading the source tables, and offers
        // the same rollback choice.
        pb.Value = 0; iCount = 0;
        ReportStatus(StringResolver.qm(968265759) + ex.Message + StringResolver.qm(968273817), 0, StringResolver.qm(968273809));
        if (MessageBox.Show(
          StringResolver.qm(968266191),
          StringResolver.qm(968266120), MessageBoxButtons.YesNo)
          == DialogResult.Yes)
          Rollback(executor);
      }
      finally
      {
        // Skipped when ConnectTarget never ran (-1) or returned 1219. conn2 is closed in every
        // case once the phases began.
        if (iAclId != -1 && iAclId != 1219)
        {
          DataUtil.gy(targetFolder);
        }
        conn2.Close();
      }
    }
    else
      conn2.Close();
  }
  #endregion


  #region helper methods
  /// <summary>
  /// Returns 2 for the first qm value, 1 for the second, and 2 for null or any other text.
  /// </summary>
  private int MapSourceKind(string value)
  {
    if (value != null)
    {
      if (value == StringResolver.qm(968265787))
        return 2;
      else if (value == StringResolver.qm(968265776))
        return 1;
    }
    return 2;
  }
  /// <summary>
  /// Reverses 1 and 3, keeps 2, and sends every other number to 2. For example, 1 becomes 3 and 7
  /// becomes 2.
  /// </summary>
  private int MapKindNumber(int value)
  {
    switch (value)
    {
      case 1: return 3;
      case 2: return 2;
      case 3: return 1;
      default: return 2;
    }
  }
  /// <summary>
  /// A missing key leaves 0 from TryGetValue, and 0 is then replaced by 1. A key mapped to 0 also
  /// returns 1.
  /// </summary>
  private int GetSpecimenId(string value)
  {
    int result = 0; if (value != null) specimenIdMap.TryGetValue(value, out result);
    if (result == 0) result = 1;
    return result;
  }
  /// <summary>
  /// Returns 0 for an unmapped id, since TryGetValue sets the out value to the default when the key
  /// is absent.
  /// </summary>
  private int GetAcquisitionId(int value)
  { int result = 0; acquisitionIdMap.TryGetValue(value, out result); return result; }
  /// <summary>
  /// Shared by every phase for fileIdMap lookups. Returns 0 when the key is absent rather than
  /// throwing.
  /// </summary>
  private int LookupId(int value, Dictionary<int, int> map)
  { int result = 0; map.TryGetValue(value, out result); return result; }
  /// <summary>
  /// Looks the value up and returns the first row's id. When none is found, it runs a statement
  /// with the value and 1, then repeats the lookup. If the second lookup is still empty, Rows[0]
  /// throws, and callers turn that into DBNull.Value.
  /// </summary>
  private int GetOrCreateMapping(DbExecutor executor, int value)
  {
    DataTable dt = executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968265923) + value.ToString());
    if (dt.Rows.Count > 0) return dt.Rows[0].Field<int>(StringResolver.qm(968262655));
    executor.__n81f913a9583bb5a535c259d9(localConnection,
      StringResolver.qm(968265974) + value.ToString() + StringResolver.qm(968265370) + 1 + StringResolver.qm(968265362));
    dt = executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968265923) + value.ToString());
    return dt.Rows[0].Field<int>(StringResolver.qm(968262655));
  }
  /// <summary>
  /// Returns 1 for the first qm value, 2 for the second, and 2 for null or anything else.
  /// </summary>
  private int MapCaptureMode(string value)
  {
    if (value != null)
    {
      if (value == StringResolver.qm(968269673))
        return 1;
      else if (value == StringResolver.qm(968269690))
        return 2;
    }
    return 2;
  }
  /// <summary>
  /// Computes a SHA-1 of the stream as lowercase hex and looks it up. It reuses the stored name
  /// when a record exists, and copies the file only when no file of that name is already in
  /// filePath. Returns the record's id, either new or existing.
  /// </summary>
  private int StoreFile(FileStream fileStream, string filePath, DbExecutor executor)
  {
    int result = 0;
    using (var sha1 = new SHA1CryptoServiceProvider())
    {
      StringBuilder sb = new StringBuilder();
      foreach (byte b in sha1.ComputeHash(fileStream)) sb.Append(b.ToString(StringResolver.qm(968269687)).ToLower());
      string hash = sb.ToString();
      DataTable dt = executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968269582),
        executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968269767), hash));
      // A fresh GUID name is used only when no record matches the hash. Otherwise the stored name
      // replaces it.
      string fileName = Guid.NewGuid().ToString();
      {
        bool bCopy = true;
        if (dt.Rows.Count != 0)
        {
          fileName = dt.Rows[0][StringResolver.qm(968269776)].ToString();
          if (File.Exists(filePath + StringResolver.qm(968273905) + fileName)) bCopy = false;
        }
        if (bCopy)
        {
          // ComputeHash read the stream to its end, so the position is reset before copying.
          // Without this the target file would be empty.
          fileStream.Position = 0;
          using (FileStream target = new FileStream(filePath + StringResolver.qm(968273905) + fileName, FileMode.Create))
            fileStream.CopyTo(target);
          fileStream.Close();

          // A matching record whose file was missing from the folder gets an extra statement run
          // with its id after the copy.
          if (dt.Rows.Count > 0)
            executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968269806),
              executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968269731), dt.Rows[0][StringResolver.qm(968261879)]));
        }
        if (dt.Rows.Count == 0)
        {
          // A new hash gets a record with the current time, the generated name and the hash. Its
          // id is then read back with the query recorded for this table in ReadMaxId.
          executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968269753),
            executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968269315), DateTime.Now),
            executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968269331), fileName),
            executor.__n81f913a9583bb5a535c259d9(StringResolver.qm(968269767), hash));
          result = executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968261685)).Rows[0].Field<int>(StringResolver.qm(968261879));
        }
        else
          result = int.Parse(dt.Rows[0][StringResolver.qm(968261879)].ToString());
      }
    }
    return result;
  }
  /// <summary>
  /// Any exception from DataUtil.gy is swallowed, and 0 is returned. RunMigration then sets
  /// copyFiles exactly as it does for a real 0 result.
  /// </summary>
  private int ConnectTarget(string path)
  { int result = 0; try { result = DataUtil.gy(path, AppConfig.jd, AppConfig.je); } catch (Exception) { } return result; }
  /// <summary>
  /// Records the first row's column under key. An empty result, a failing query or a key already
  /// present throws, and the catch discards it, leaving the entry absent.
  /// </summary>
  private void ReadMaxId(string key, string query, string column, DbExecutor executor)
  {
    try
    {
      using (DataTable dt = executor.__n81f913a9583bb5a535c259d9(localConnection, query))
        maxIds.Add(key, dt.Rows[0].Field<int>(column));
    }
    catch (Exception) { }
  }
  /// <summary>
  /// Builds the statement from the table key, the key column and the value recorded before the run.
  /// tableName is used only in the status messages.
  /// </summary>
  private void RollbackTable(DbExecutor executor, string tableName, string tableKey, string keyColumn)
  {
    try
    {
      ReportStatus(StringResolver.qm(968269352) + tableName + StringResolver.qm(968269375), 1, StringResolver.qm(968262864));
      // A table with no recorded maximum throws here, so the catch reports it as failed and nothing is deleted.
      int max = maxIds[tableKey];
      executor.__n81f913a9583bb5a535c259d9(localConnection, StringResolver.qm(968269365) + tableKey + StringResolver.qm(968269530) + keyColumn + StringResolver.qm(968269524) + max.ToString());
      ReportStatus(tableName + StringResolver.qm(968269538), 1, StringResolver.qm(968262798));
    }
    catch (Exception ex)
    {
      ReportStatus(StringResolver.qm(968269552) + tableName + StringResolver.qm(968269464) + ex.Message + StringResolver.qm(968273817), 1, StringResolver.qm(968273809));
    }
  }
  /// <summary>
  /// The first callback call passes empty strings and 0 before any table is handled. Each
  /// RollbackTable call handles its own failure, so one table that fails does not stop the others.
  /// </summary>
  private void Rollback(DbExecutor executor)
  {
    statusCallback.Invoke(string.Empty, 0, string.Empty);
    ReportStatus(StringResolver.qm(968269463), 0, StringResolver.qm(968262864));
    // Each of the ten calls pairs a table key with the same column that its ReadMaxId call read.
    RollbackTable(executor, StringResolver.qm(968269130), StringResolver.qm(968261762), StringResolver.qm(968265552));
    RollbackTable(executor, StringResolver.qm(968269124), StringResolver.qm(968262357), StringResolver.qm(968262311));
    RollbackTable(executor, StringResolver.qm(968269136), StringResolver.qm(968261669), StringResolver.qm(968261879));
    RollbackTable(executor, StringResolver.qm(968269164), StringResolver.qm(968261919), StringResolver.qm(968262135));
    RollbackTable(executor, StringResolver.qm(968269170), StringResolver.qm(968262322), StringResolver.qm(968261900));
    RollbackTable(executor, StringResolver.qm(968269070), StringResolver.qm(968262254), StringResolver.qm(968262336));
    RollbackTable(executor, StringResolver.qm(968269084), StringResolver.qm(968262020), StringResolver.qm(968261656));
    RollbackTable(executor, StringResolver.qm(968269115), StringResolver.qm(968262537), StringResolver.qm(968262237));
    RollbackTable(executor, StringResolver.qm(968269109), StringResolver.qm(968262476), StringResolver.qm(968262430));
    RollbackTable(executor, StringResolver.qm(968269249), StringResolver.qm(968262441), StringResolver.qm(968262655));
    ReportStatus(StringResolver.qm(968269276), 0, StringResolver.qm(968262798));
  }
  #endregion

}
