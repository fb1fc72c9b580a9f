/*
 * Generates T-SQL for AFTER INSERT, UPDATE and DELETE triggers. Each trigger serializes a row to
 * XML, encrypts it with a database symmetric key and appends it to tblAssetJournal; a separate
 * statement journals every existing row of a table. Each Get*Trigger call joins four pieces in
 * order: a header from CreateFirstPartFor*, the partition key script, a body from BuildTriggerBody
 * and the closing quote from GetEndTriggerScript, so the whole trigger sits inside one
 * EXEC('...'). Instance state (EntityName, Skip, the three partition properties and any query
 * returned by a GetObjectQuery override) is read on every call, so set the partition properties
 * before generating. Subclasses change the output through the virtual header and object-query
 * methods.
 */
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.DL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.ELinq;

namespace PrineMex.LECServiceAgent.DL
{
    public partial class TriggerCreator :  ITriggerCreator
    {
        /// <summary>
        /// Column list for the journal insert; every generated statement appends a SELECT after it
        /// to supply the values.
        /// </summary>
        protected const string AssetJournalInsert ="INSERT INTO tblAssetJournal ([CreatedOn],[Action],[EntityId],[EntityTable],[ChangedBy],[Object],[PartitionKey])";  
       
        /// <summary>
        /// Written as the quoted entity name value in each journal row.
        /// </summary>
        protected string EntityName;
        /// <summary>
        /// Set to false by the constructor; when true, each Get*Trigger method returns null instead
        /// of SQL.
        /// </summary>
        protected bool Skip;

        public TriggerCreator(string entityName)
        {
            EntityName = entityName;
            Skip = false;
        }
        /// <summary>
        /// Alias token that object queries use to match the trigger's row; BuildObject rewrites it
        /// in custom queries from GetObjectQuery.
        /// </summary>
        protected static readonly string InsertedDeleted = "INSERTED_DELETED";

        /// <summary>
        /// PartitionKey and PartitionTableAlias feed GetPartitionKeyScript; PartitionKeyJoins is
        /// appended after generated object queries and after the FROM of the send-updates
        /// statement.
        /// </summary>
        public string PartitionKey { get; set; }
        public string PartitionKeyJoins { get; set; }
        public string PartitionTableAlias { get; set; }
        public List<Dependency> Dependencies { get; set; }

        /// <summary>
        /// Records a dependency and returns this instance so calls can be chained; the list is
        /// created lazily, so Dependencies stays null until the first call.
        /// </summary>
        public ITriggerCreator AddDataDependency(string columnName, string foreignKeyTable, string foreignKeyColumn = null)
        {
            if (Dependencies == null) { 
                Dependencies=  new List<Dependency>();  
            }
            Dependencies.Add(new Dependency(columnName, foreignKeyTable, foreignKeyColumn));
            return this;
        }


        /// <summary>
        /// Returns false when any column is flagged Xml, and true otherwise, including for a table
        /// with no columns.
        /// </summary>
        public bool CanUseTriggerTables(TableSchema table)
        {
            return !table.Columns.Any(c => c.Xml);
        }


        /// <summary>
        /// Tables without primary key columns get the constant 1; otherwise each key column is
        /// converted to text and concatenated, e.g. keys Id and Type give
        /// CONCAT(CONVERT(VARCHAR(MAX),Id),CONVERT(VARCHAR(MAX),Type)).
        /// </summary>
        public string GetSqlForEntityIdField(TableSchema table)
        {
            var sqlForEntityId = "1";
            if (!table.PrimaryKey.IsNullOrEmpty())
            {
                sqlForEntityId = "CONCAT(" + string.Join(",", table.PrimaryKey.Select(pk=> "CONVERT(VARCHAR(MAX),"+pk+")")) + ")";
            }
            return sqlForEntityId;
        }


        /// <summary>
        /// Subclasses override this to supply a fixed object query; the default null makes
        /// BuildObject generate one from the table schema.
        /// </summary>
        protected virtual string GetObjectQuery()
        {
            return null;
        }

        /// <summary>
        /// Builds the object subquery for insert and update triggers. With isInsertOrUpdate true
        /// the FROM target is the literal placeholder {0}, otherwise the table name. The WHERE
        /// clause matches each primary key column against INSERTED_DELETED, and the pkSelect text,
        /// PartitionKeyJoins and a closing parenthesis follow the FOR XML clause. A custom query
        /// instead has INSERTED_DELETED replaced with {0}.
        /// </summary>
        private string BuildObject(TableSchema t, bool isInsertOrUpdate, string pkSelect)
        {
            string objectQuery = GetObjectQuery();
            if (objectQuery == null)
            {
                var selectList = SelectListGenerator.GetSelectList(t);
                objectQuery = $@"SELECT {selectList} 
                             FROM {(isInsertOrUpdate ? "{0}" : t.ToSqlString())} 
                             WHERE " +
                               string.Join(" AND ", t.PrimaryKey.Select(pk => $"{pk} = {InsertedDeleted}.{pk}")) +
                               @" FOR XML AUTO, TYPE, ELEMENTS; ";
                objectQuery += $@"{pkSelect} {PartitionKeyJoins})";
            }
            else
            {
                objectQuery = objectQuery.Replace(InsertedDeleted, "{0}");
            }
            return objectQuery;
        }

        /// <summary>
        /// Delete-trigger variant: the caller supplies the select list and no FROM clause is
        /// emitted; a custom query has INSERTED_DELETED removed entirely rather than replaced with
        /// {0}.
        /// </summary>
        private string BuildObject(TableSchema t,string selectList, string pkSelect)
        {
            string objectQuery = GetObjectQuery();
            if (objectQuery == null)
            {
                objectQuery = $@"SELECT {selectList} 
                             WHERE " +
                               string.Join(" AND ", t.PrimaryKey.Select(pk => $"{pk} = {InsertedDeleted}.{pk}")) +
                               @" FOR XML AUTO, TYPE, ELEMENTS; ";
                objectQuery += $@"{pkSelect} {PartitionKeyJoins})";
            }
            else
            {
                objectQuery = objectQuery.Replace(InsertedDeleted, "");
            }
            return objectQuery;
        }


        /// <summary>
        /// Insert header named table_iTrg; it opens the EXEC quote that GetEndTriggerScript closes,
        /// and the encryption text is spliced in verbatim before AFTER INSERT.
        /// </summary>
        protected virtual string CreateFirstPartForInsert(TableSchema t, string encryption)
        {
            return $@"EXEC('CREATE TRIGGER {t.TableSchemaName}.{t.TableName}_iTrg ON {t.TableSchemaName}.{t.TableName}
                         " + encryption + $@" AFTER INSERT
                         AS ";
        }

        /// <summary>
        /// Update header named table_uTrg; when canUseTriggerTables is true it adds a guard
        /// statement that returns early, otherwise the body follows AS directly.
        /// </summary>
        protected virtual string CreateFirstPartForUpdate(TableSchema t, string encryption, bool canUseTriggerTables)
        {
            return $@"EXEC('CREATE TRIGGER {t.TableSchemaName}.{t.TableName}_uTrg ON {t.TableSchemaName}.{t.TableName}
                          " + encryption + $@" AFTER UPDATE
                            AS "+
                            (canUseTriggerTables ? @" IF NEW IS NULL OR OLD IS NULL RETURN; " : string.Empty);
        }

        /// <summary>
        /// Delete header named table_dTrg, built the same way as the insert header.
        /// </summary>
        protected virtual string CreateFirstPartForDelete(TableSchema t, string encryption)
        {
            return $@"EXEC('CREATE TRIGGER {t.TableSchemaName}.{t.TableName}_dTrg ON {t.TableSchemaName}.{t.TableName}
                        " + encryption + $@" AFTER DELETE
                         AS ";
        }

        private string BuildTriggerBody(TableSchema t, bool isForCloudTables, string pkSelect, OnPremToLecMessageAction actionType, string table)
        {
            var objectSelect = string.Empty;
            // Without cloud tables the delete select list is a comma-joined set of OLD.col !=
            // NEW.col comparisons over non-movable columns, skipping ChangedBy and LastUpdated;
            // with cloud tables it is the literal {0}.
            var objectInsertedDeletedSelect = isForCloudTables ? "{0}" : string.Join(",",
                   t.Columns.Where(c => !c.Movable && c.ColumnName != "ChangedBy" && c.ColumnName!="LastUpdated").Select(c => "(OLD." + c.ColumnName + " != NEW." + c.ColumnName + ")"));

            // Insert and Update take the same branch; any other action leaves objectSelect empty.
            switch (actionType)
            {
                case OnPremToLecMessageAction.Insert:
                    objectSelect = BuildObject(t, isForCloudTables, table);
                    break;

                case OnPremToLecMessageAction.Update:
                    objectSelect = BuildObject(t, isForCloudTables, table);
                    break;
                   
                case OnPremToLecMessageAction.Delete:
                    objectSelect = BuildObject(t, objectInsertedDeletedSelect, table);
                    break;
            }

            // Placeholders: {0} key name, {1} certificate, {2} action code, {3} entity id
            // expression, {4} entity name, {5} object subquery. string.Format does not reinterpret
            // braces inside the arguments, so a {0} left by BuildObject stays literal.
            var result = string.Format(@"
                DECLARE @text varchar(100);
                OPEN SYMMETRIC KEY {0} DECRYPTION BY CERTIFICATE {1};
                DECLARE @partitionKey INT;
                DECLARE @object nVarChar(max) = ({5})
                " + AssetJournalInsert + @" SELECT GETDATE(), '{2}', {3}, '{4}', ENCRYPTBYKEY(KEY_GUID('{0}'), @object)
                ",
                              DbCertificateStore.SymetricKeyName, DbCertificateStore.CertificateName,
                               (int)actionType, pkSelect, EntityName, objectSelect);
            return result;

        }


        /// <summary>
        /// Splits the script with UnPack and rejoins the pieces with no separator, so the line
        /// break and leading whitespace at each split point are dropped.
        /// </summary>
        private string Join(string sqlBuilder)
        {
            return string.Join("", UnPack(sqlBuilder));
        }

        /// <summary>
        /// Emits the header, the partition key script, the body and the closing quote; the same
        /// partition script is also passed down as the tail of the object query.
        /// </summary>
        public virtual string GetInsertTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption)
        {
            if (Skip)
            {
                return null;
            }
            var sqlBuilder = GetPartitionKeyScript();

            return CreateFirstPartForInsert(t, encryption) + Join(sqlBuilder) + BuildTriggerBody(t, canUseTriggerTables, pkSelect, OnPremToLecMessageAction.Insert, sqlBuilder) + GetEndTriggerScript();
        }

        /// <summary>
        /// Assembled the same way as the insert trigger, but with the update header.
        /// </summary>
        public virtual string GetUpdateTrigger(TableSchema t, bool  canUseTriggerTables, string pkSelect, string encryption)
        {
            if (Skip)
            {
                return null;
            }

            var sqlBuilder = GetPartitionKeyScript();
            return CreateFirstPartForUpdate(t, encryption, canUseTriggerTables) + Join(sqlBuilder) + BuildTriggerBody(t, canUseTriggerTables, pkSelect, OnPremToLecMessageAction.Update, sqlBuilder) + GetEndTriggerScript();
        }


        /// <summary>
        /// Unlike insert and update, this does not place the partition key script between header
        /// and body; it only reaches the object subquery.
        /// </summary>
        public virtual string GetDeleteTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption)
        {
            if (Skip)
            {
                return null;
            }
            var sqlBuilder = GetPartitionKeyScript();

            return CreateFirstPartForDelete(t, encryption) + BuildTriggerBody(t, canUseTriggerTables, pkSelect, OnPremToLecMessageAction.Delete, sqlBuilder) + GetEndTriggerScript();
        }


        /// <summary>
        /// Closes the quoted string and the parenthesis opened by EXEC(' in each header.
        /// </summary>
        private static string GetEndTriggerScript()
        {
            return @"')";
        }


        /// <summary>
        /// Lazily yields chunks of at most 4000 characters, each cut at the last line break at or
        /// before position 4000; e.g. a 9000-character script yields the text up to that break,
        /// then the rest is split again.
        /// </summary>
        private IEnumerable<string> UnPack(string sqlBuilder)
        {
            //if query has more than 4000 characters we should split it into lines so it can be executed by EF
            while (true)
            {
                if (sqlBuilder.Length > 4000)
                {
                    var index = sqlBuilder.LastIndexOf('\n', 4000);
                    yield return sqlBuilder.Substring(0, index);
                    // The substring starts at the newline, so TrimStart removes it and any
                    // indentation before the next chunk.
                    sqlBuilder = sqlBuilder.Substring(index).TrimStart();
                    continue;
                }
                yield return sqlBuilder;
                break;
            }
        }

        private string GetPartitionKeyScript()
        {
            if (string.IsNullOrWhiteSpace(this.PartitionKey))
            {
                return "SELECT @partitionKey=NULL";
            }

            return $@"{(string.IsNullOrWhiteSpace(PartitionTableAlias) ? string.Empty : PartitionTableAlias+".")} {PartitionKey} 
                     ";
        }

       
        /// <summary>
        /// Builds one statement that journals every row of the table. For each row from the table
        /// plus PartitionKeyJoins it selects GETDATE(), the literal action code 2, the entity id
        /// expression, EntityName and the row's FOR XML object encrypted with the symmetric key.
        /// The partition key script stands on its own after the key is opened.
        /// </summary>
        public string GetSendUpdatesTableStatement(TableSchema table)
        {
            var pkSelect = GetPartitionKeyScript();
            var sqlForEntityId = GetSqlForEntityIdField(table);
            var selectList = SelectListGenerator.GetSelectList(table);
            
            string objectSelectQuery= $@"SELECT {selectList} 
                             FROM {table.ToSqlString()} 
                             WHERE " + string.Join(" AND ", table.PrimaryKey.Select(pk => $"{pk} = {InsertedDeleted}.{pk}")) +
                                @" FOR XML AUTO, TYPE, ELEMENTS)";


            return $@" DECLARE @text varchar(100);
                OPEN SYMMETRIC KEY {DbCertificateStore.SymetricKeyName} " +
                string.Format(@"DECRYPTION BY CERTIFICATE {5};
                {4}
                
            " + AssetJournalInsert + @" SELECT GETDATE(), '{0}', {1}, '{2}', ENCRYPTBYKEY(KEY_GUID('" + DbCertificateStore.SymetricKeyName + @"'), CONVERT(nVarChar(max), ({3}))",
                    2, sqlForEntityId, EntityName, objectSelectQuery, pkSelect, DbCertificateStore.CertificateName) +
                " FROM " + table.ToSqlString() + " " + PartitionKeyJoins;
        }

        /// <summary>
        /// Pairs a column with the table and column it references.
        /// </summary>
        public class Dependency
        {
            public Dependency(string columnName, string foreignKeyTable, string foreignKeyColumn = null)
            {
                ColumnName = columnName;
                // A null or whitespace foreignKeyColumn falls back to columnName, e.g. ("AssetId",
                // "tblAsset") gives ForeignKeyColumnName AssetId.
                ForeignKeyColumnName = string.IsNullOrWhiteSpace(foreignKeyColumn) ? columnName : foreignKeyColumn;
                ForeignKeyTable = foreignKeyTable;
            }

            public string ColumnName { get; set; }
            public string ForeignKeyTable { get; set; }
            public string ForeignKeyColumnName { get; set; }
        }
    }
}
