/*
 * Configures how Entity Framework maps the AirWatchUser entity to a database table in a chosen
 * schema. The table name, column names and SQL type names all come from Resources, and each type
 * name passes through the base class's GetDbType before being applied. The constructor sets the
 * key, column types, nullability and lengths. It then links the user to its devices and leaves two
 * properties out of the model.
 */
namespace PrineMex.DL.Mappings.AirWatch
{
	using PrineMex.DL.Mappings;
	using PrineMex.Domain.AirWatch;
	using System;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.Entity.ModelConfiguration;

	public class AirWatchUserMap : LsEntityTypeConfiguration<AirWatchUser>
	{
		/// <summary>
		/// The parameterless form chains to the schema constructor with Resources.Schema_Plugins,
		/// so the table lands in that schema unless a caller passes another one.
		/// </summary>
		public AirWatchUserMap() : this(Resources.Schema_Plugins)
		{
		}

		/// <summary>
		/// Every mapping rule is applied here, so all of it is in place once the instance exists,
		/// before the model is built.
		/// </summary>
		public AirWatchUserMap(string schema)
		{
			base.ToTable(Resources.Table_AirWatch_Users, schema);
			// Id is the sole primary key; no composite key is declared.
			base.HasKey<int>(a => a.Id);
			// Identity means the database assigns Id on insert and Entity Framework reads it back,
			// so a value set in code before the insert is not written.
			base.Property<int>(a => a.Id).HasColumnName(Resources.Column_AirWatch_Users_Id).IsRequired().HasColumnType(base.GetDbType(Resources.SqlDataType_Int)).HasDatabaseGeneratedOption(new DatabaseGeneratedOption?(DatabaseGeneratedOption.Identity));
			// This required column holds the stored organization group link, unlike
			// OrganizationGroupId, which is ignored below.
			base.Property<int>(a => a.AirWatchOrganizationGroupId).HasColumnName(Resources.Column_AirWatch_Users_OrganizationGroupId).IsRequired().HasColumnType(base.GetDbType(Resources.SqlDataType_Int));
			// String columns here are nvarchar, nullable and sized to 200 unless a line says
			// otherwise.
			base.Property(a => a.UserName).HasColumnName(Resources.Column_AirWatch_Users_UserName).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.FirstName).HasColumnName(Resources.Column_AirWatch_Users_FirstName).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.LastName).HasColumnName(Resources.Column_AirWatch_Users_LastName).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			// Status is a bool, yet its column is declared optional, so the schema allows NULL
			// there.
			base.Property<bool>(a => a.Status).HasColumnName(Resources.Column_AirWatch_Users_Status).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_Bit));
			base.Property(a => a.Email).HasColumnName(Resources.Column_AirWatch_Users_Email).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			// SecurityType is sized to 50, smaller than the 200 used by the other text columns.
			base.Property(a => a.SecurityType).HasColumnName(Resources.Column_AirWatch_Users_SecurityType).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(50));
			base.Property(a => a.ContactNumber).HasColumnName(Resources.Column_AirWatch_Users_ContactNumber).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.MobileNumber).HasColumnName(Resources.Column_AirWatch_Users_MobileNumber).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.EmailUserName).HasColumnName(Resources.Column_AirWatch_Users_EmailUserName).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.Group).HasColumnName(Resources.Column_AirWatch_Users_Group).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.CustomAttribute1).HasColumnName(Resources.Column_AirWatch_Users_CustomAttribute1).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.CustomAttribute2).HasColumnName(Resources.Column_AirWatch_Users_CustomAttribute2).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.CustomAttribute3).HasColumnName(Resources.Column_AirWatch_Users_CustomAttribute3).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.CustomAttribute4).HasColumnName(Resources.Column_AirWatch_Users_CustomAttribute4).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.CustomAttribute5).HasColumnName(Resources.Column_AirWatch_Users_CustomAttribute5).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.ExternalId).HasColumnName(Resources.Column_AirWatch_Users_ExternalId).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property<int>(a => a.StagingMode).HasColumnName(Resources.Column_AirWatch_Users_StagingMode).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_Int));
			base.Property(a => a.DeviceStagingEnabled).HasColumnName(Resources.Column_AirWatch_Users_DeviceStagingEnabled).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_Bit));
			base.Property(a => a.Uuid).HasColumnName(Resources.Column_AirWatch_Users_Uuid).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_nvarchar)).HasMaxLength(new int?(200));
			base.Property(a => a.MessageType).HasColumnName(Resources.Column_AirWatch_Users_MessageType).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_Int));
			base.Property(a => a.EnrolledDevicesCount).HasColumnName(Resources.Column_AirWatch_Users_EnrolledDevicesCount).IsOptional().HasColumnType(base.GetDbType(Resources.SqlDataType_Int));
			// LastChanged is required, so a row cannot be saved without a datetime value for it.
			base.Property<DateTime>(a => a.LastChanged).HasColumnName(Resources.Column_AirWatch_Users_LastChanged).IsRequired().HasColumnType(base.GetDbType(Resources.SqlDataType_DateTime));
			// One user owns many devices through the nullable AirWatchUserId on AirWatchDevice.
			// Because the link is optional, a device row can exist with no user.
			base.HasMany<AirWatchDevice>(a => a.AirWatchDevices).WithOptional().HasForeignKey<int?>(a => a.AirWatchUserId);
			// Ignored properties get no column and cannot be used in LINQ to Entities queries.
			// They exist only on the object in memory.
			base.Ignore<int>(a => a.OrganizationGroupId);
			base.Ignore<int>(a => a.UserId);
		}
	}
}
