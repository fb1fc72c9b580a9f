/*
 * Looks up device recognition records by MAC address and upserts them in batches, each method
 * working through a ContextManager built from the factory and the caller's context. Batch lookups
 * return untracked entities, and batch writes stage every entity before saving once.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// Recognition repository for handling calls in relation to the recognition tables: DevicesRecognition, SystemsRecognitionQueue & ApplicationRecognitions
    /// </summary>
    public partial class DeviceRecognitionRepository : RepositoryBase<DeviceRecognition>, IDeviceRecognitionRepository
    {
        #region Constructor
        public DeviceRecognitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        #endregion Constructor

        #region IDeviceRecognitionRepository
        public DeviceRecognition FindByMacAddress(string mac, IDbContext context)
        {
            return FirstOrDefault(x => x.MacAddress == mac, context);
        }

        public IList<DeviceRecognition> FindByMacAddresses(List<string> macs, IDbContext context)
        {
            // Contains on the list is turned into an IN filter, so one query serves all MACs;
            // results are untracked, so edits to them are not saved through this context.
            using (var cm = new ContextManager(DbContextFactory, context))
                return FindByAsNoTracking(x => macs.Contains(x.MacAddress), cm.Context);
        }
        #endregion IDeviceRecognitionRepository

        #region ICanRemoveOldAndUnlinked
        public void AddOrUpdateAndSave(IEnumerable<DeviceRecognition> entities, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // AddOrUpdate is an extension on DbContext, hence the cast; a context of another
                // type throws InvalidCastException here.
                var dbContext = (DbContext)cm.Context;

                foreach (var deviceRecognition in entities)
                {
                    dbContext.AddOrUpdate(deviceRecognition);
                }
                // One save after the loop sends all staged inserts and updates together.
                cm.SaveChanges();
            }
        }

        #endregion
    }
}
