namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    using Interfaces.IBL.Factories;
    using Interfaces.IBL.MessageHandling;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.Domain.ScanningTargets;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain.Dto;
    using PrineMex.LECServiceAgent.Domain.Dto.ScanningTargets;
    using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <inheritdoc />
    public abstract partial class ScanningTargetMessageHandler<T, TDto> : CloudMessageHandler<T, TDto>
        where T : ScanningTarget
        where TDto : ScanningTargetDto, ICloudDto
    {
        /// <summary>
        /// The repository
        /// </summary>
        protected readonly IRepositoryBase<T> Repository;

        /// <summary>
        /// The name of the type handled by this message handler
        /// </summary>
        protected readonly string TypeName = typeof(T).Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanningTargetMessageHandler{T,TDto}"/> class.
        /// </summary>
        /// <param name="repository">The <see cref="IRepositoryBase{T}"/> for the class.</param>
        /// <param name="dbContextFactory">The <see cref="IDbContextFactory"/> needed for repository actions.</param>
        /// <param name="systemUpdateRepository">The <see cref="ISystemUpdateRepository"/> for cache updates.</param>
        /// <param name="assetJournalRepository">The <see cref="IAssetJournalRepository"/> for recording cloud interactions</param>
        /// <param name="dateTimeService">The <see cref="IDateTimeService"/>.</param>
        /// <param name="cloudConfigurationRepository">The <see cref="ICloudConfigurationRepository"/> for finding the cloud site configuration.</param>
        /// <param name="jobExecutorFactory">The <see cref="IRoundTripJobExecutorFactory"/> that provides access to job executors.</param>
        protected ScanningTargetMessageHandler(IRepositoryBase<T> repository, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IAssetJournalRepository assetJournalRepository, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            // Make sure the repository is given
            Repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        /// <summary>
        /// Handles the add portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext"/> needed for database updates</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleAdd(TDto param, IDbConnection dbConnection)
        {
            // Every path adds exactly one acknowledgement to this list, success from inside the
            // context or failure from the catch, so the caller always gets a reply for the cloud.
            var ackList = new List<LecMessageResult>();

            // Mapping, insert and cache refresh share one try, so a failure in any of them becomes
            // a failure acknowledgement instead of escaping to the caller.
            try
            {
                // Fetch the database context
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // Map the <see cref="ScanningTargetDto"/> to a <see cref="ScanningTarget"/>.
                    var scanningTarget = MapToDomainObject(param);

                    // Add it to the database.
                    Repository.AddAndSave(scanningTarget, dbContext);

                    // Invalidate cache so that automessaging works with the new scanning target.
                    InvalidateCache(dbContext);

                    // Inform the LEC the local setting was correctly saved
                    UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.AddLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                // Inform the LEC that the action was not completed as requested
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.AddLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, false, ex);
            }

            // The acknowledgement echoes the incoming ScanningTargetId, which is whatever the DTO
            // carried; the id assigned by the insert is not read back here.
            return ackList;
        }

        /// <summary>
        /// Handles the update portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext"/> needed for database updates</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleUpdate(TDto param, IDbConnection dbConnection)
        {
            // Exceptions from the lookup, mapping or save all end in the catch below and produce a
            // single failure acknowledgement.
            var ackList = new List<LecMessageResult>();

            try
            {
                // Declared outside the first context so the mapped object survives that context's
                // disposal and can be saved through a fresh one.
                T target;
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // The stored row is looked up only to learn its local Id; the rest of the
                    // saved values come from the DTO, not from this row.
                    var relatedObject = GetRelatedObject(param, dbContext, Repository);

                    // Written back onto the DTO so the mapped object updates the existing row, and
                    // so both acknowledgements below report the local id rather than a zero.
                    param.ScanningTargetId = relatedObject.Id;

                    // Mapping happens after the Id is set; reordering these two lines would map an
                    // object with the DTO's original, possibly zero, Id.
                    target = MapToDomainObject(param);
                }

                // Open a new db context, because the old one will throw
                // stale data if we use it, since it used a char code that
                // only returns a single row after the first time it was used
                using (var context = DbContextFactory.Create(dbConnection))
                {
                    // Saves the mapped object, so every field the mapping copies is overwritten
                    // with the DTO's value, including ones the cloud left empty.
                    Repository.UpdateAndSave(target, context);

                    // Invalidate cache so that automessaging works with the updated scanning target.
                    InvalidateCache(context);

                    // Inform the LEC the local setting was correctly saved
                    UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.UpdateLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, true);
                }
            }
            catch (Exception ex)
            {
                // Inform the LEC that the action was not completed as requested
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.UpdateLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, false, ex);
            }

            return ackList;
        }

        /// <summary>
        /// Handles the delete portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext"/> needed for database updates</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleDelete(TDto param, IDbConnection dbConnection)
        {
            // Unlike add and update, the success acknowledgement here is built after the context
            // is disposed, so a failure while disposing also turns into a failure acknowledgement.
            var ackList = new List<LecMessageResult>();

            // If no row matches, the failure surfaces in the catch below and the cloud receives a
            // failure acknowledgement.
            try
            {
                // Fetch the database context
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // Run delete logic
                    if (param.ScanningTargetId != 0)
                    {
                        // A non-zero local id takes priority; the CloudId is only consulted when
                        // the local id is 0.
                        Repository.RemoveBy(x => x.Id == param.ScanningTargetId, dbContext);
                    }
                    else
                    {
                        // Matches on CloudId alone and takes the first hit, so with duplicate
                        // CloudIds only one row is removed per message.
                        var target = Repository.FirstOrDefault(x => x.CloudId == param.CloudId, dbContext);
                        Repository.RemoveAndSave(target, dbContext);
                    }

                    // Invalidate cache so that automessaging works with the updated scanning target.
                    InvalidateCache(dbContext);
                }

                // Inform the LEC the local setting was correctly saved
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.DeleteLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, true);
            }
            catch (Exception ex)
            {
                // Inform the LEC that the delete action was not completed as requested
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.DeleteLocalScanningTargetSettings, param.CloudId, param.ScanningTargetId.ToString(), ackList, TypeName, false, ex);
            }

            // On success the acknowledgement carries the DTO's ScanningTargetId, which is "0" when
            // the row was found by CloudId.
            return ackList;
        }

        /// <summary>
        /// Handles the Action portion of the add/update operation.
        /// </summary>
        /// <param name="param">The dto parameter to update the object with.</param>
        /// <param name="dbConnection">The database connection used to fetch the <see cref="IDbContext"/> needed for database updates</param>
        /// <param name="action">The string action for reference</param>
        /// <returns>A list of acknowledgements with the acknowledgements and errors needed for a roundtrip to the cloud</returns>
        protected override List<LecMessageResult> HandleAction(TDto param, IDbConnection dbConnection, string action)
        {
            // Checked outside the try, so a message with neither identifier throws to the caller
            // and produces no acknowledgement at all.
            if (param.ScanningTargetId == 0 && string.IsNullOrEmpty(param.CloudId))
            {
                throw new ArgumentException("ScanningTarget.Id and ScanningTarget.CloudId cannot both be 0. Check LEC MessageQueue to find out why");
            }

            // RunScanNow catches its own errors and returns a result, so the catch below only
            // covers failures outside it.
            var messages = new List<LecMessageResult>();

            try
            {
                // ScanNow is the only action handled; any other action name gets a failure
                // acknowledgement that carries no exception.
                if (action == LecMessageRequestTypes.ScanNow)
                {
                    // RunScanNow builds its acknowledgement itself instead of using
                    // UpdateLecAndCreateAcknowledgement, so the list gets exactly that one result.
                    messages.Add(RunScanNow(param, dbConnection));
                }
                else
                {
                    // Respond with fail if we don't support the requested action.
                    UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.ScanningTargetAction, param.CloudId, param.OnPremId.ToString(), messages, TypeName, false);
                }
            }
            catch (Exception ex)
            {
                // Inform the LEC that the action was not completed as requested
                UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction.ScanningTargetAction, param.CloudId, param.ScanningTargetId.ToString(), messages, TypeName, false, ex);
            }

            // Holds one acknowledgement on every path that reaches here.
            return messages;
        }

        /// <summary>
        /// Runs the scan now.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns>The appropriate LecMessageResult</returns>
        private LecMessageResult RunScanNow(TDto dto, IDbConnection dbConnection)
        {
            // Set on both paths below, so the caller never receives null.
            LecMessageResult ack = null;

            // Errors are turned into a fail acknowledgement here instead of being rethrown, so
            // HandleAction's catch does not see them.
            try
            {
                // Fetch the database context
                using (var dbContext = DbContextFactory.Create(dbConnection))
                {
                    // Saves the stored row with only the flag changed, not a mapped DTO, so the
                    // stored settings are kept apart from ScanNow.
                    var target = GetRelatedObject(dto, dbContext, Repository);

                    // Run the scan now
                    target.ScanNow = true;

                    // Save the updated target
                    Repository.UpdateAndSave(target, dbContext);

                    // Invalidate cache so that automessaging works with the updated scanning target.
                    InvalidateCache(dbContext);

                    // Uses the stored row's Id, which is correct even when the request identified
                    // the target only by CloudId.
                    ack = LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.ScanningTargetAction, dto.CloudId, target.Id.ToString(), TypeName);
                }
            }
            catch (Exception ex)
            {
                // Create an exception acknowledgement with this message
                ack = LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.ScanningTargetAction, dto.CloudId, dto.ScanningTargetId.ToString(), TypeName, ex.GetInnermostExceptionMessage());
            }

            return ack;
        }
    }
}
