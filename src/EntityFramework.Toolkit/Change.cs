using System;
using System.Data.Entity;

namespace EntityFramework.Toolkit
{
    /// <summary>
    /// One entity written by a save and the state it was saved in.
    /// </summary>
    public class Change
    {
        public Change(object entity, EntityState state)
        {
            this.Entity = entity;
            this.State = state;
        }

        public object Entity { get; }

        public EntityState State { get; }

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.State, this.Entity == null ? "null" : this.Entity.GetType().Name);
        }
    }
}
