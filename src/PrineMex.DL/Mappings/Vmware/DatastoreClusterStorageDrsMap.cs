/*
 * Maps the DatastoreClusterStorageDrs entity onto the datastore cluster table for Entity
 * Framework, with one named, typed column per storage DRS setting. The parameterless constructor
 * forwards the default schema to the schema-taking constructor, which does all the configuration.
 * Each column type comes from a generic type constant passed through GetDbType. Every property is
 * marked optional, so each column accepts NULL.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.vCenter;


namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// The settings here are either flags mapped to bit columns or interval and threshold values
    /// mapped to int columns, plus one text column for the default VM behaviour.
    /// </summary>
    public class DatastoreClusterStorageDrsMap : LsEntityTypeConfiguration<DatastoreClusterStorageDrs>
    {
        /// <summary>
        /// Sharing one configuration path means the two constructors differ only in the schema they
        /// use.
        /// </summary>
        public DatastoreClusterStorageDrsMap()
            : this(DbMetaDataConstants.KnownSchemas.DEFAULT)
        {
        }

        /// <summary>
        /// The schema argument goes straight to ToTable, so the same column layout can be placed in
        /// a schema other than the default one.
        /// </summary>
        public DatastoreClusterStorageDrsMap(string schema)
        {
            ToTable(DbMetaDataConstants.VmwareTableConstants.DATASTORECLUSTER, schema);

            // IsOptional makes the bit column nullable, so an unset flag is stored as NULL rather
            // than false.
            Property(ds => ds.Enabled)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.ENABLED)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.BIT))
                .IsOptional();
            // Mapped the same way as Enabled, as a nullable bit column.
            Property(ds => ds.IoLoadBalanceEnabled)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.IOLOADBALANCEENABLED)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.BIT))
                .IsOptional();

            //defaultIntraVmAffinity can have NULL value
            //defaultVmBehavior can have NULL value
            Property(ds => ds.DefaultIntraVmAffinity)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.DEFAULTINTRAVMAFFINITY)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.BIT))
                .IsOptional();
            // HasMaxLength(50) limits the nvarchar column and the model property to 50 characters.
            // The interval and threshold properties after it all map to nullable int columns.
            Property(ds => ds.DefaultVmBehaviour)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.DEFAULTVMBEHAVIOR)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.NVARCHAR))
                .IsOptional().HasMaxLength(50);

            //loadBalanceInterval can have NULL value
            Property(ds => ds.LoadBalanceInterval)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.LOADBALANCEINTERVAL)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.INT))
                .IsOptional();

            //spaceUtilizationThreshold can have NULL value
            Property(ds => ds.SpaceUtilizationThreshold)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.SPACEUTILIZATIONTHRESHOLD)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.INT))
                .IsOptional();

            //minSpaceUtilizationDifference can have NULL value
            Property(ds => ds.MinSpaceUtilizationDifference)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.MINSPACEUTILIZATIONDIFFERENCE)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.INT))
                .IsOptional();

            //ioLatencyThreshold can have NULL value
            Property(ds => ds.IoLatencyThreshold)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.IOLATENCYTHRESHOLD)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.INT))
                .IsOptional();

            //ioLoadImbalanceThreshold can have NULL value
            Property(ds => ds.IoLoadImbalanceThreshold)
                .HasColumnName(DbMetaDataConstants.VmwareColumnConstants.IOLOADIMBALANCETHRESHOLD)
                .HasColumnType(GetDbType(DbMetaDataConstants.GenericColumnTypes.INT))
                .IsOptional();
        }
    }
}
