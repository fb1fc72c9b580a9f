/*
 * Writes ticket history rows and marks the ticket as changed. InsertHistory takes a
 * column-to-value dictionary and fills missing ticket snapshot values from the Tickets row. It
 * then adds its fixed keys, inserts a parameterised row into Histories, and finally stamps the
 * ticket's Changed and DateUnread columns. AddHistoryItemsToDictionary builds such a dictionary
 * from a Ticket object.
 */
using PrineMex.DL.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace PrineMex.BL.Mailing
{
    public static class HistoryController
    {
        /// <summary>
        /// Adds keys to the caller's dictionary using Dictionary.Add. If LuceneAdded, TypeID or
        /// UserID is already present, it throws ArgumentException before anything is written. The
        /// same happens for TicketID when ticketID is nonzero, and for Date when historyDate is
        /// given.
        /// </summary>
        public static int InsertHistory(HistoryType historyType, int ticketID, Dictionary<HistoryItem, object> items, DateTime? historyDate = null, int userID = -1)
        {
            using (DataTable ticketTable = DB.Instance.ExecuteDataset("SELECT StateId, TypeId, Priority, TeamId, AgentId, AgentId2 FROM Tickets WHERE TicketId = @TicketId", new object[]
            {
                DB.Instance.NewDBParameter("@TicketId", ticketID)
            }))
            {
                // True only for types listed by GetLuceneHistoryTypes. For example,
                // DeadlineChanged yields true and any unlisted type yields false.
                items.Add(HistoryItem.LuceneAdded, GetLuceneHistoryTypes().Contains(historyType));
                if (historyDate.HasValue)
                {
                    items.Add(HistoryItem.Date, historyDate.Value);
                }
                // If no ticket row is found, no snapshot values are filled.
                if (ticketTable.Rows.Count > 0)
                {
                    // Each ContainsKey check lets a caller-supplied value win over the current
                    // ticket column.
                    if (!items.ContainsKey(HistoryItem.TicketStateID))
                    {
                        items.Add(HistoryItem.TicketStateID, ticketTable.Rows[0]["StateId"]);
                    }
                    if (!items.ContainsKey(HistoryItem.TicketTypeID))
                    {
                        items.Add(HistoryItem.TicketTypeID, ticketTable.Rows[0]["TypeId"]);
                    }
                    if (!items.ContainsKey(HistoryItem.Priority))
                    {
                        items.Add(HistoryItem.Priority, ticketTable.Rows[0]["Priority"]);
                    }
                    if (!items.ContainsKey(HistoryItem.TeamID))
                    {
                        items.Add(HistoryItem.TeamID, ticketTable.Rows[0]["TeamId"]);
                    }
                    if (!items.ContainsKey(HistoryItem.AgentID))
                    {
                        items.Add(HistoryItem.AgentID, ticketTable.Rows[0]["AgentId"]);
                    }
                    if (!items.ContainsKey(HistoryItem.UserID2))
                    {
                        items.Add(HistoryItem.UserID2, ticketTable.Rows[0]["AgentId2"]);
                    }
                }
            }
            StringBuilder columnNames = new StringBuilder();
            StringBuilder parameterNames = new StringBuilder();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            items.Add(HistoryItem.TypeID, historyType);
            if (ticketID != 0)
                items.Add(HistoryItem.TicketID, ticketID);
            items.Add(HistoryItem.UserID, userID);
            // Columns and parameters are appended in the same pass, so they stay paired whatever
            // the enumeration order. Each column name is the HistoryItem member name, which must
            // match a Histories column.
            foreach (KeyValuePair<HistoryItem, object> item in items)
            {
                string parameterName = "@" + item.Key;
                columnNames.Append(item.Key + " ,");
                parameterNames.Append(parameterName + " ,");
                parameters.Add(DB.Instance.NewDBParameter(parameterName, item.Value ?? DBNull.Value));
            }
            // Strips the trailing separator. For example, "TypeID ,UserID ," becomes "TypeID
            // ,UserID".
            string columnList = columnNames.ToString().TrimEnd(new char[]
            {
                ' ',
                ','
            });
            string parameterList = parameterNames.ToString().TrimEnd(new char[]
            {
                ' ',
                ','
            });
            DB.Instance.ExecuteInsert("INSERT INTO Histories (" + columnList + ") VALUES (" + parameterList + ")", out int historyId, parameters.ToArray());
            // Changed is taken from the database clock, not the application's.
            DateTime dBDate = DB.Instance.GetDBDate();
            // DateUnread receives the new history id, not a date.
            DB.Instance.ExecuteNonQuery("Update Tickets Set Changed = @Changed, DateUnread = @DateUnread Where TicketId = @TicketId", new IDbDataParameter[]
            {
                DB.Instance.NewDBParameter("@Changed", dBDate),
                DB.Instance.NewDBParameter("@TicketId", ticketID),
                DB.Instance.NewDBParameter("@DateUnread", historyId)
            });
            return historyId;
        }

        /// <summary>
        /// Starts from the ticket's state, type, priority, team and agent, then adds each optional
        /// key only when its argument has a value. Passing date here and historyDate to
        /// InsertHistory adds Date twice and throws.
        /// </summary>
        public static Dictionary<HistoryItem, object> AddHistoryItemsToDictionary(Ticket t, int? userId2 = null, int? noteId = null, DateTime? date = null, int? status = null, bool fillAgentId2 = false)
        {
            Dictionary<HistoryItem, object> items = new Dictionary<HistoryItem, object>
            {
       {
        HistoryItem.TicketStateID,
        t.TicketStateId
       },
       {
        HistoryItem.TicketTypeID,
        t.TicketTypeId
       },
       {
        HistoryItem.Priority,
        t.Priority
       },
       {
        HistoryItem.TeamID,
        t.TeamId
       },
       {
        HistoryItem.AgentID,
        t.AgentId
       }
      };
            if (fillAgentId2)
                items.Add(HistoryItem.AgentID2, t.AgentId);
            if (userId2.HasValue)
            {
                items.Add(HistoryItem.UserID2, userId2);
            }
            if (noteId.HasValue)
            {
                items.Add(HistoryItem.NoteID, noteId);
            }
            if (date.HasValue)
            {
                items.Add(HistoryItem.Date, date);
            }
            if (status.HasValue)
            {
                items.Add(HistoryItem.Status, status);
            }
            return items;
        }

        /// <summary>
        /// Builds a new list on every call, and Contains checks it by linear search.
        /// </summary>
        private static List<HistoryType> GetLuceneHistoryTypes()
        {
            return new List<HistoryType>
            {
                HistoryType.DeadlineChanged,
                HistoryType.AssetAdded,
                HistoryType.TaskAdded,
                HistoryType.Flagged,
                HistoryType.AssetRemoved,
                HistoryType.TaskRemoved,
                HistoryType.EditedTask,
                HistoryType.TicketSLAchanged,
                HistoryType.TicketSLAtimeincreased,
                HistoryType.CustomSLAadded,
                HistoryType.SLARemoved,
                HistoryType.CreatedDuplicate,
                HistoryType.SetPersonal,
                HistoryType.UnsetPersonal,
                HistoryType.TaskRemovedFromTicket,
                HistoryType.TimeWorkedEdited,
                HistoryType.TimeWorkedRemoved,
                HistoryType.AttachmentRemoved
            };
        }
    }
}
