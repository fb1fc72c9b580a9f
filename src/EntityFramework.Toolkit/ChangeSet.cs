using System;
using System.Collections.Generic;
using System.Linq;

namespace EntityFramework.Toolkit
{
    /// <summary>
    /// The changes one SaveChanges call wrote to the database.
    /// </summary>
    public class ChangeSet
    {
        public ChangeSet(Type contextType, IEnumerable<Change> changes, int rowsAffected)
        {
            this.ContextType = contextType;
            this.Changes = (changes ?? Enumerable.Empty<Change>()).ToList().AsReadOnly();
            this.RowsAffected = rowsAffected;
        }

        public Type ContextType { get; }

        public IReadOnlyList<Change> Changes { get; }

        /// <summary>
        /// The number of state entries the save wrote, as EF reports it.
        /// </summary>
        public int RowsAffected { get; }

        public bool HasChanges
        {
            get { return this.Changes.Count > 0; }
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} change(s)", this.ContextType == null ? "" : this.ContextType.Name, this.Changes.Count);
        }
    }
}
