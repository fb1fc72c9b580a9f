/*
 * Defines two protobuf messages for reporting the status of an installation.
 * InstallationDataMessage holds a message-type enum, asset journal size and counts, an optional
 * nested DatabaseInfo and a repeated list of ScanServerData entries; DatabaseInfo holds six string
 * fields. Both types serialize through Google.Protobuf's buffer API: WriteTo and
 * MergeFrom(CodedInputStream) route into InternalWriteTo and InternalMergeFrom, and CalculateSize
 * must predict exactly the bytes InternalWriteTo emits. Fields at their default value are skipped
 * on write, unrecognized tags are kept in _unknownFields so they are written out again, and
 * MergeFrom(other) overwrites only where the other message holds non-default values.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ServiceStatusAPI.GRPC {
#region Messages
/// <summary>
/// Implementing IBufferMessage lets the protobuf runtime call the ref-context methods
/// InternalWriteTo and InternalMergeFrom directly, which the public WriteTo and
/// MergeFrom(CodedInputStream) both delegate to.
/// </summary>
public sealed class InstallationDataMessage : pb::IMessage<InstallationDataMessage>
    , pb::IBufferMessage
{
  /// <summary>
  /// One parser shared by every caller; its factory yields an empty instance that parsing then
  /// fills through MergeFrom, so parsed messages start from all-default fields.
  /// </summary>
  private static readonly pb::MessageParser<InstallationDataMessage> _parser = new pb::MessageParser<InstallationDataMessage>(() => new InstallationDataMessage());
  /// <summary>
  /// Stays null until an unrecognized tag is read or merged in, which is why every use below checks
  /// for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<InstallationDataMessage> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up the entry at index 2 of the message types in the reflection class's file
    // descriptor; DatabaseInfo uses index 3 of the same list.
    get { return global::Ralvorix.ServiceStatusAPI.GRPC.ServicestatusApiReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InstallationDataMessage() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InstallationDataMessage(InstallationDataMessage other) : this() {
    isFullInfo_ = other.isFullInfo_;
    assetJournalSizeInMb_ = other.assetJournalSizeInMb_;
    assetJournalSizeInRows_ = other.assetJournalSizeInRows_;
    totalScannedAssets_ = other.totalScannedAssets_;
    newAssetsLast30Days_ = other.newAssetsLast30Days_;
    // Null stays null; otherwise the nested message is cloned, so changing the copy's DatabaseInfo
    // leaves the source's untouched.
    databaseInfo_ = other.databaseInfo_ != null ? other.databaseInfo_.Clone() : null;
    // Replaces the empty list from the field initializer with a clone of the source list, so
    // adding to or removing from one list does not affect the other.
    scanServersData_ = other.scanServersData_.Clone();
    // Carries unrecognized fields over so the clone writes the same bytes as the original.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InstallationDataMessage Clone() {
    return new InstallationDataMessage(this);
  }

  /// <summary>Field number for the "IsFullInfo" field.</summary>
  public const int IsFullInfoFieldNumber = 1;
  /// <summary>
  /// Zero maps to UnknownUnspecified; as the default it is never written, so an unset field and an
  /// explicit UnknownUnspecified look the same on the wire.
  /// </summary>
  private global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType isFullInfo_ = 0;
  /// <summary>
  /// Upon which a full install info message is sent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType IsFullInfo {
    get { return isFullInfo_; }
    set {
      // No range check: any integer cast to the enum is stored and later written as its raw
      // number.
      isFullInfo_ = value;
    }
  }

  /// <summary>Field number for the "AssetJournalSizeInMb" field.</summary>
  public const int AssetJournalSizeInMbFieldNumber = 2;
  private double assetJournalSizeInMb_;
  /// <summary>
  /// Asset journal size in mb
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double AssetJournalSizeInMb {
    get { return assetJournalSizeInMb_; }
    set {
      assetJournalSizeInMb_ = value;
    }
  }

  /// <summary>Field number for the "AssetJournalSizeInRows" field.</summary>
  public const int AssetJournalSizeInRowsFieldNumber = 3;
  private int assetJournalSizeInRows_;
  /// <summary>
  /// Asset journal size in rows
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AssetJournalSizeInRows {
    get { return assetJournalSizeInRows_; }
    set {
      assetJournalSizeInRows_ = value;
    }
  }

  /// <summary>Field number for the "TotalScannedAssets" field.</summary>
  public const int TotalScannedAssetsFieldNumber = 4;
  private long totalScannedAssets_;
  /// <summary>
  /// Total scanned assets
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long TotalScannedAssets {
    get { return totalScannedAssets_; }
    set {
      totalScannedAssets_ = value;
    }
  }

  /// <summary>Field number for the "NewAssetsLast30Days" field.</summary>
  public const int NewAssetsLast30DaysFieldNumber = 5;
  private long newAssetsLast30Days_;
  /// <summary>
  /// New assets last 30 days
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long NewAssetsLast30Days {
    get { return newAssetsLast30Days_; }
    set {
      newAssetsLast30Days_ = value;
    }
  }

  /// <summary>Field number for the "DatabaseInfo" field.</summary>
  public const int DatabaseInfoFieldNumber = 6;
  private global::Ralvorix.ServiceStatusAPI.GRPC.DatabaseInfo databaseInfo_;
  /// <summary>
  /// Database Info
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Ralvorix.ServiceStatusAPI.GRPC.DatabaseInfo DatabaseInfo {
    get { return databaseInfo_; }
    set {
      databaseInfo_ = value;
    }
  }

  /// <summary>Field number for the "ScanServersData" field.</summary>
  public const int ScanServersDataFieldNumber = 7;
  /// <summary>
  /// Tag 58 is (7 &lt;&lt; 3) | 2, meaning field 7 with a length prefix; the codec writes each list
  /// element as its own tagged, length-prefixed record.
  /// </summary>
  private static readonly pb::FieldCodec<global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData> _repeated_scanServersData_codec
      = pb::FieldCodec.ForMessage(58, global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Parser);
  /// <summary>
  /// Readonly with a getter only, so callers change the contents but can never replace the list or
  /// set it to null.
  /// </summary>
  private readonly pbc::RepeatedField<global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData> scanServersData_ = new pbc::RepeatedField<global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData>();
  /// <summary>
  /// Installation scan server info data
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData> ScanServersData {
    get { return scanServersData_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast yields null for any other type, and the typed overload then returns false.
    return Equals(other as InstallationDataMessage);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(InstallationDataMessage other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (IsFullInfo != other.IsFullInfo) return false;
    // Compares the raw bit patterns, so NaN equals a NaN with the same bits while 0.0 and -0.0
    // differ; the write and size checks below use != 0D, under which -0.0 counts as zero and is
    // not written.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AssetJournalSizeInMb, other.AssetJournalSizeInMb)) return false;
    if (AssetJournalSizeInRows != other.AssetJournalSizeInRows) return false;
    if (TotalScannedAssets != other.TotalScannedAssets) return false;
    if (NewAssetsLast30Days != other.NewAssetsLast30Days) return false;
    // object.Equals treats two nulls as equal and a null against a non-null as unequal before
    // calling DatabaseInfo.Equals field by field.
    if (!object.Equals(DatabaseInfo, other.DatabaseInfo)) return false;
    // Element-by-element comparison in order, so the same entries in a different order make the
    // messages unequal.
    if(!scanServersData_.Equals(other.scanServersData_)) return false;
    // Unknown fields take part in equality: messages with equal known fields but different
    // unrecognized data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field; default fields add nothing,
    // which keeps equal messages hashing alike.
    int hash = 1;
    if (IsFullInfo != 0) hash ^= IsFullInfo.GetHashCode();
    if (AssetJournalSizeInMb != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AssetJournalSizeInMb);
    if (AssetJournalSizeInRows != 0) hash ^= AssetJournalSizeInRows.GetHashCode();
    if (TotalScannedAssets != 0L) hash ^= TotalScannedAssets.GetHashCode();
    if (NewAssetsLast30Days != 0L) hash ^= NewAssetsLast30Days.GetHashCode();
    if (databaseInfo_ != null) hash ^= DatabaseInfo.GetHashCode();
    // The list's hash is mixed in even when the list is empty.
    hash ^= scanServersData_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces a JSON rendering meant for logs and debugging, not for exchanging data.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order, and each is skipped at its default, so a
    // new, unmodified message serializes to zero bytes.
    if (IsFullInfo != 0) {
      // Tag 8 is (1 << 3) | 0: field 1 as a varint.
      output.WriteRawTag(8);
      output.WriteEnum((int) IsFullInfo);
    }
    if (AssetJournalSizeInMb != 0D) {
      // Tag 17 is (2 << 3) | 1: field 2 as a fixed 64-bit value, so the double always takes 8
      // bytes.
      output.WriteRawTag(17);
      output.WriteDouble(AssetJournalSizeInMb);
    }
    if (AssetJournalSizeInRows != 0) {
      // Tag 24 is field 3 as a varint; a negative value is sign-extended and takes 10 bytes.
      output.WriteRawTag(24);
      output.WriteInt32(AssetJournalSizeInRows);
    }
    if (TotalScannedAssets != 0L) {
      output.WriteRawTag(32);
      output.WriteInt64(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      output.WriteRawTag(40);
      output.WriteInt64(NewAssetsLast30Days);
    }
    if (databaseInfo_ != null) {
      // Tag 50 is (6 << 3) | 2: WriteMessage emits the nested message's length and then its bytes.
      output.WriteRawTag(50);
      output.WriteMessage(DatabaseInfo);
    }
    // Writes nothing for an empty list; otherwise each element is written with tag 58.
    scanServersData_.WriteTo(ref output, _repeated_scanServersData_codec);
    if (_unknownFields != null) {
      // Unrecognized fields go last, after all known fields.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Every tag here fits in one byte because all field numbers are below 16, hence the 1 + in
    // each branch; for example AssetJournalSizeInRows = 300 adds 1 + 2 = 3 bytes, since 300 needs
    // two varint bytes.
    int size = 0;
    if (IsFullInfo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) IsFullInfo);
    }
    if (AssetJournalSizeInMb != 0D) {
      // One tag byte plus the fixed 8-byte double.
      size += 1 + 8;
    }
    if (AssetJournalSizeInRows != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(AssetJournalSizeInRows);
    }
    if (TotalScannedAssets != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalScannedAssets);
    }
    if (NewAssetsLast30Days != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(NewAssetsLast30Days);
    }
    if (databaseInfo_ != null) {
      // ComputeMessageSize counts the nested message's bytes plus its length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DatabaseInfo);
    }
    size += scanServersData_.CalculateSize(_repeated_scanServersData_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(InstallationDataMessage other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so merging cannot reset a field to zero; e.g. merging a
    // message with TotalScannedAssets = 0 keeps the current count.
    if (other.IsFullInfo != 0) {
      IsFullInfo = other.IsFullInfo;
    }
    if (other.AssetJournalSizeInMb != 0D) {
      AssetJournalSizeInMb = other.AssetJournalSizeInMb;
    }
    if (other.AssetJournalSizeInRows != 0) {
      AssetJournalSizeInRows = other.AssetJournalSizeInRows;
    }
    if (other.TotalScannedAssets != 0L) {
      TotalScannedAssets = other.TotalScannedAssets;
    }
    if (other.NewAssetsLast30Days != 0L) {
      NewAssetsLast30Days = other.NewAssetsLast30Days;
    }
    if (other.databaseInfo_ != null) {
      // The nested message is merged into rather than replaced; an empty one is created first when
      // none exists.
      if (databaseInfo_ == null) {
        DatabaseInfo = new global::Ralvorix.ServiceStatusAPI.GRPC.DatabaseInfo();
      }
      DatabaseInfo.MergeFrom(other.DatabaseInfo);
    }
    // Appends every entry without checking for duplicates: 2 existing entries plus 3 merged ones
    // gives 5.
    scanServersData_.Add(other.scanServersData_);
    // Combines both sets of unrecognized fields, keeping this message's existing ones.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Reads into the existing instance, so fields already set are kept unless the input holds
    // values for them.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length-limited nested message,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with a different wire
            // type such as field 2 as a varint (tag 16), is stored as an unknown field.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The integer is cast without validation, so enum numbers not declared below are
            // stored as they are.
            IsFullInfo = (global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage.Types.InstallationMessageType) input.ReadEnum();
            break;
          }
          case 17: {
            // If a scalar field occurs more than once, the last value read wins.
            AssetJournalSizeInMb = input.ReadDouble();
            break;
          }
          case 24: {
            AssetJournalSizeInRows = input.ReadInt32();
            break;
          }
          case 32: {
            TotalScannedAssets = input.ReadInt64();
            break;
          }
          case 40: {
            NewAssetsLast30Days = input.ReadInt64();
            break;
          }
          case 50: {
            // An existing nested message is read into rather than replaced, so repeated
            // occurrences of field 6 are merged together.
            if (databaseInfo_ == null) {
              DatabaseInfo = new global::Ralvorix.ServiceStatusAPI.GRPC.DatabaseInfo();
            }
            input.ReadMessage(DatabaseInfo);
            break;
          }
          case 58: {
            // Entries are appended, so several occurrences of tag 58 accumulate in one list.
            scanServersData_.AddEntriesFrom(ref input, _repeated_scanServersData_codec);
            break;
          }
      }
    }
  }
  /// <summary>
  /// Nested types for the InstallationDataMessage message.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Zero is the default and is never serialized; Partial and Full are the values actually
    /// written.
    /// </summary>
    public enum InstallationMessageType {
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_UNKNOWN_UNSPECIFIED")] UnknownUnspecified = 0,
      /// <summary>
      /// mark as INSTALLATION_MESSAGE_TYPE_FULL if sent upon all data 
      /// else it will be INSTALLATION_MESSAGE_TYPE_PARTIAL
      /// </summary>
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_PARTIAL")] Partial = 1,
      [pbr::OriginalName("INSTALLATION_MESSAGE_TYPE_FULL")] Full = 2,
    }

  }

}

/// <summary>
/// Six string fields, each defaulting to "" and never null, so Length checks throughout cannot hit
/// null.
/// </summary>
public sealed class DatabaseInfo : pb::IMessage<DatabaseInfo>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<DatabaseInfo> _parser = new pb::MessageParser<DatabaseInfo>(() => new DatabaseInfo());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<DatabaseInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Ralvorix.ServiceStatusAPI.GRPC.ServicestatusApiReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DatabaseInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DatabaseInfo(DatabaseInfo other) : this() {
    // Strings are immutable, so copying the references is enough for an independent copy.
    connection_ = other.connection_;
    size_ = other.size_;
    availableSize_ = other.availableSize_;
    usedSize_ = other.usedSize_;
    instanceName_ = other.instanceName_;
    details_ = other.details_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DatabaseInfo Clone() {
    return new DatabaseInfo(this);
  }

  /// <summary>Field number for the "Connection" field.</summary>
  public const int ConnectionFieldNumber = 1;
  private string connection_ = "";
  /// <summary>
  /// Database connection string
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Connection {
    get { return connection_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant the
      // Length checks depend on.
      connection_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Size" field.</summary>
  public const int SizeFieldNumber = 2;
  private string size_ = "";
  /// <summary>
  /// Database size
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Size {
    get { return size_; }
    set {
      size_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "AvailableSize" field.</summary>
  public const int AvailableSizeFieldNumber = 3;
  private string availableSize_ = "";
  /// <summary>
  /// Database available size
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AvailableSize {
    get { return availableSize_; }
    set {
      availableSize_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "UsedSize" field.</summary>
  public const int UsedSizeFieldNumber = 4;
  private string usedSize_ = "";
  /// <summary>
  /// Database used size
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UsedSize {
    get { return usedSize_; }
    set {
      usedSize_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "InstanceName" field.</summary>
  public const int InstanceNameFieldNumber = 5;
  private string instanceName_ = "";
  /// <summary>
  /// Database instance name
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string InstanceName {
    get { return instanceName_; }
    set {
      instanceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Details" field.</summary>
  public const int DetailsFieldNumber = 6;
  private string details_ = "";
  /// <summary>
  /// Database details
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Details {
    get { return details_; }
    set {
      details_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as DatabaseInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DatabaseInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // String inequality here compares ordinal character content, not references.
    if (Connection != other.Connection) return false;
    if (Size != other.Size) return false;
    if (AvailableSize != other.AvailableSize) return false;
    if (UsedSize != other.UsedSize) return false;
    if (InstanceName != other.InstanceName) return false;
    if (Details != other.Details) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Empty strings are skipped so they hash the same as unset fields.
    if (Connection.Length != 0) hash ^= Connection.GetHashCode();
    if (Size.Length != 0) hash ^= Size.GetHashCode();
    if (AvailableSize.Length != 0) hash ^= AvailableSize.GetHashCode();
    if (UsedSize.Length != 0) hash ^= UsedSize.GetHashCode();
    if (InstanceName.Length != 0) hash ^= InstanceName.GetHashCode();
    if (Details.Length != 0) hash ^= Details.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (Connection.Length != 0) {
      // Tags 10 through 50 are (n << 3) | 2 for fields 1 to 6, all length-prefixed strings.
      output.WriteRawTag(10);
      output.WriteString(Connection);
    }
    if (Size.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Size);
    }
    if (AvailableSize.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(AvailableSize);
    }
    if (UsedSize.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(UsedSize);
    }
    if (InstanceName.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(InstanceName);
    }
    if (Details.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(Details);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Connection.Length != 0) {
      // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix; "abc" gives
      // 1 + 3 = 4, and the tag byte makes 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Connection);
    }
    if (Size.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Size);
    }
    if (AvailableSize.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AvailableSize);
    }
    if (UsedSize.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UsedSize);
    }
    if (InstanceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(InstanceName);
    }
    if (Details.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Details);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DatabaseInfo other) {
    if (other == null) {
      return;
    }
    // An empty string in the other message never clears a value here.
    if (other.Connection.Length != 0) {
      Connection = other.Connection;
    }
    if (other.Size.Length != 0) {
      Size = other.Size;
    }
    if (other.AvailableSize.Length != 0) {
      AvailableSize = other.AvailableSize;
    }
    if (other.UsedSize.Length != 0) {
      UsedSize = other.UsedSize;
    }
    if (other.InstanceName.Length != 0) {
      InstanceName = other.InstanceName;
    }
    if (other.Details.Length != 0) {
      Details = other.Details;
    }
    // Keeps this message's unknown fields and adds the other's.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Routes into InternalMergeFrom below, merging into current values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // ReadString decodes UTF-8; if a field occurs more than once, the last occurrence
            // wins.
            Connection = input.ReadString();
            break;
          }
          case 18: {
            Size = input.ReadString();
            break;
          }
          case 26: {
            AvailableSize = input.ReadString();
            break;
          }
          case 34: {
            UsedSize = input.ReadString();
            break;
          }
          case 42: {
            InstanceName = input.ReadString();
            break;
          }
          case 50: {
            Details = input.ReadString();
            break;
          }
      }
    }
  }
}

#endregion

}

#pragma warning restore 1591, 0612, 3021, 8981
#endregion Designer generated code
