/*
 * Defines three protocol buffer message classes for a service-status gRPC API. ScanServerData
 * reports one scan server's state. SendQueueInfoRequest and SendStatusInfoRequest each wrap one
 * nested message together with InstallKey and ClientKey strings, and the status request adds
 * LsVersion. In each class the field-number constants fix the wire tags used by InternalWriteTo,
 * CalculateSize and InternalMergeFrom, so these three must be changed together. Writing skips
 * default values, and parsing keeps unrecognised fields in _unknownFields so they are written back
 * out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ServiceStatusAPI.GRPC {

  #region Messages
  /// <summary>
  /// Flat message with nine fields: strings, one enum, two int64 counters and a bool. It holds no
  /// nested messages, so copies and merges only ever touch scalar values and the unknown-field set.
  /// </summary>
  public sealed class ScanServerData : pb::IMessage<ScanServerData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser instance is shared by all callers. Its factory builds an empty ScanServerData,
    /// and parsing then fills that instance through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ScanServerData> _parser = new pb::MessageParser<ScanServerData>(() => new ScanServerData());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ScanServerData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type by its position in the message list of the API's file descriptor. The
      // index must match where ScanServerData is declared in that descriptor, or reflection and
      // JSON formatting will see the wrong message type.
      get { return global::Ralvorix.ServiceStatusAPI.GRPC.ServicestatusApiReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until parsing or merging meets a tag this class does not handle. Every size,
    /// write, equality and hash method checks it for null before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "ScanServerName" field.</summary>
    public const int ScanServerNameFieldNumber = 1;
    /// <summary>
    /// String fields start as "" rather than null, and the setters reject null. Together these let
    /// Length checks elsewhere run without null guards.
    /// </summary>
    private string scanServerName_ = "";

    /// <summary>Field number for the "ScanServerVersion" field.</summary>
    public const int ScanServerVersionFieldNumber = 2;
    private string scanServerVersion_ = "";

    /// <summary>Field number for the "ScanServerStatus" field.</summary>
    public const int ScanServerStatusFieldNumber = 3;
    /// <summary>
    /// Zero is ScanningUnspecified, the default. A status of zero is treated as unset and is never
    /// written to the wire.
    /// </summary>
    private global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Types.ScanServerStatus scanServerStatus_ = 0;

    /// <summary>Field number for the "ScanServerStatusDescription" field.</summary>
    public const int ScanServerStatusDescriptionFieldNumber = 4;
    private string scanServerStatusDescription_ = "";

    /// <summary>Field number for the "TotalScannedAssets" field.</summary>
    public const int TotalScannedAssetsFieldNumber = 5;
    /// <summary>
    /// Stored as a signed 64-bit value and written as an int64 varint. A value of zero counts as
    /// unset and is omitted.
    /// </summary>
    private long totalScannedAssets_;

    /// <summary>Field number for the "NewAssetsLast30Days" field.</summary>
    public const int NewAssetsLast30DaysFieldNumber = 6;
    private long newAssetsLast30Days_;

    /// <summary>Field number for the "LastScannedAt" field.</summary>
    public const int LastScannedAtFieldNumber = 7;
    /// <summary>
    /// Kept as plain text. Nothing in this class checks or parses it as a date or time.
    /// </summary>
    private string lastScannedAt_ = "";

    /// <summary>Field number for the "LastScannedMessage" field.</summary>
    public const int LastScannedMessageFieldNumber = 8;
    private string lastScannedMessage_ = "";

    /// <summary>Field number for the "IsPrimary" field.</summary>
    public const int IsPrimaryFieldNumber = 9;
    private bool isPrimary_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanServerData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanServerData(ScanServerData other) : this() {
      // Strings are immutable, so sharing the references is enough. The unknown-field set is
      // cloned so later changes to the copy do not reach the original.
      scanServerName_ = other.scanServerName_;
      scanServerVersion_ = other.scanServerVersion_;
      scanServerStatus_ = other.scanServerStatus_;
      scanServerStatusDescription_ = other.scanServerStatusDescription_;
      totalScannedAssets_ = other.totalScannedAssets_;
      newAssetsLast30Days_ = other.newAssetsLast30Days_;
      lastScannedAt_ = other.lastScannedAt_;
      lastScannedMessage_ = other.lastScannedMessage_;
      isPrimary_ = other.isPrimary_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ScanServerData Clone() {
      // Since every field is a scalar or a string, the result shares no mutable state with this
      // instance.
      return new ScanServerData(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ScanServerName {
      get { return scanServerName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the rule that string
        // fields are never null. Assign "" to clear a field instead.
        scanServerName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ScanServerVersion {
      get { return scanServerVersion_; }
      set {
        scanServerVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Types.ScanServerStatus ScanServerStatus {
      get { return scanServerStatus_; }
      set {
        // Any int cast to the enum is accepted, including numbers with no named member. Such a
        // value is serialised as its plain number.
        scanServerStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ScanServerStatusDescription {
      get { return scanServerStatusDescription_; }
      set {
        scanServerStatusDescription_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TotalScannedAssets {
      get { return totalScannedAssets_; }
      set {
        totalScannedAssets_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long NewAssetsLast30Days {
      get { return newAssetsLast30Days_; }
      set {
        newAssetsLast30Days_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastScannedAt {
      get { return lastScannedAt_; }
      set {
        lastScannedAt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LastScannedMessage {
      get { return lastScannedMessage_; }
      set {
        lastScannedMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPrimary {
      get { return isPrimary_; }
      set {
        isPrimary_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The `as` cast gives null for null or for any other type, and the typed overload then
      // returns false.
      return Equals(other as ScanServerData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ScanServerData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares ordinally, so values that differ only in case count as different.
      if (ScanServerName != other.ScanServerName) return false;
      if (ScanServerVersion != other.ScanServerVersion) return false;
      if (ScanServerStatus != other.ScanServerStatus) return false;
      if (ScanServerStatusDescription != other.ScanServerStatusDescription) return false;
      if (TotalScannedAssets != other.TotalScannedAssets) return false;
      if (NewAssetsLast30Days != other.NewAssetsLast30Days) return false;
      if (LastScannedAt != other.LastScannedAt) return false;
      if (LastScannedMessage != other.LastScannedMessage) return false;
      if (IsPrimary != other.IsPrimary) return false;
      // Unknown fields take part in equality. Two messages with the same known fields but
      // different unrecognised data are therefore not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Default values are skipped,
      // which matches how Equals treats a default and an unset field as the same.
      int hash = 1;
      if (ScanServerName.Length != 0) hash ^= ScanServerName.GetHashCode();
      if (ScanServerVersion.Length != 0) hash ^= ScanServerVersion.GetHashCode();
      if (ScanServerStatus != 0) hash ^= ScanServerStatus.GetHashCode();
      if (ScanServerStatusDescription.Length != 0) hash ^= ScanServerStatusDescription.GetHashCode();
      if (TotalScannedAssets != 0L) hash ^= TotalScannedAssets.GetHashCode();
      if (NewAssetsLast30Days != 0L) hash ^= NewAssetsLast30Days.GetHashCode();
      if (LastScannedAt.Length != 0) hash ^= LastScannedAt.GetHashCode();
      if (LastScannedMessage.Length != 0) hash ^= LastScannedMessage.GetHashCode();
      if (IsPrimary != false) hash ^= IsPrimary.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives the JSON diagnostic form, which is meant for logs and debugging rather than as a
      // wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage reaches InternalWriteTo through IBufferMessage, so that method holds the
      // real encoding.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 shifted left three bits with wire type 2, which is length-delimited.
      // Empty strings are skipped, so the default never reaches the wire.
      if (ScanServerName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ScanServerName);
      }
      if (ScanServerVersion.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ScanServerVersion);
      }
      if (ScanServerStatus != 0) {
        // Tag 24 is field 3 with wire type 0, a varint. The enum goes out as its int value.
        output.WriteRawTag(24);
        output.WriteEnum((int) ScanServerStatus);
      }
      if (ScanServerStatusDescription.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ScanServerStatusDescription);
      }
      if (TotalScannedAssets != 0L) {
        // Tag 40 is field 5 with wire type 0. Field 6 below uses 48 in the same way.
        output.WriteRawTag(40);
        output.WriteInt64(TotalScannedAssets);
      }
      if (NewAssetsLast30Days != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(NewAssetsLast30Days);
      }
      if (LastScannedAt.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(LastScannedAt);
      }
      if (LastScannedMessage.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(LastScannedMessage);
      }
      if (IsPrimary != false) {
        // Tag 72 is field 9 with wire type 0. The field is written only when true.
        output.WriteRawTag(72);
        output.WriteBool(IsPrimary);
      }
      if (_unknownFields != null) {
        // Unrecognised fields picked up while parsing are written back after the known fields.
        // This lets the message pass through unchanged.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match InternalWriteTo field for field. Each "1 +" is the one-byte tag, since every
      // field number here is below 16. Example: a ScanServerName of "abc" costs 1 tag + 1 length +
      // 3 bytes = 5.
      int size = 0;
      if (ScanServerName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerName);
      }
      if (ScanServerVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerVersion);
      }
      if (ScanServerStatus != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ScanServerStatus);
      }
      if (ScanServerStatusDescription.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScanServerStatusDescription);
      }
      if (TotalScannedAssets != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalScannedAssets);
      }
      if (NewAssetsLast30Days != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NewAssetsLast30Days);
      }
      if (LastScannedAt.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastScannedAt);
      }
      if (LastScannedMessage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LastScannedMessage);
      }
      if (IsPrimary != false) {
        // A true bool always encodes as a single varint byte, so 1 tag byte + 1 value byte = 2.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ScanServerData other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Only non-default source values are copied, so a merge can never reset a field. If this
      // IsPrimary is true and the source's is false, it stays true. An empty source name leaves
      // the current name in place.
      if (other.ScanServerName.Length != 0) {
        ScanServerName = other.ScanServerName;
      }
      if (other.ScanServerVersion.Length != 0) {
        ScanServerVersion = other.ScanServerVersion;
      }
      if (other.ScanServerStatus != 0) {
        ScanServerStatus = other.ScanServerStatus;
      }
      if (other.ScanServerStatusDescription.Length != 0) {
        ScanServerStatusDescription = other.ScanServerStatusDescription;
      }
      if (other.TotalScannedAssets != 0L) {
        TotalScannedAssets = other.TotalScannedAssets;
      }
      if (other.NewAssetsLast30Days != 0L) {
        NewAssetsLast30Days = other.NewAssetsLast30Days;
      }
      if (other.LastScannedAt.Length != 0) {
        LastScannedAt = other.LastScannedAt;
      }
      if (other.LastScannedMessage.Length != 0) {
        LastScannedMessage = other.LastScannedMessage;
      }
      if (other.IsPrimary != false) {
        IsPrimary = other.IsPrimary;
      }
      // Adds the source's unknown fields to this instance's set, creating the set if needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses into this existing instance rather than a fresh one. Fields missing from the input
      // keep their current values.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the message's input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below goes here, including a known field number that arrives
            // with an unexpected wire type. It is kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a field appears more than once in the input, the last value read wins.
            ScanServerName = input.ReadString();
            break;
          }
          case 18: {
            ScanServerVersion = input.ReadString();
            break;
          }
          case 24: {
            // ReadEnum returns an int. The cast keeps numbers that have no named member.
            ScanServerStatus = (global::Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Types.ScanServerStatus) input.ReadEnum();
            break;
          }
          case 34: {
            ScanServerStatusDescription = input.ReadString();
            break;
          }
          case 40: {
            TotalScannedAssets = input.ReadInt64();
            break;
          }
          case 48: {
            NewAssetsLast30Days = input.ReadInt64();
            break;
          }
          case 58: {
            LastScannedAt = input.ReadString();
            break;
          }
          case 66: {
            LastScannedMessage = input.ReadString();
            break;
          }
          case 72: {
            // ReadBool reads a varint and treats any non-zero value as true.
            IsPrimary = input.ReadBool();
            break;
          }
        }
      }
    }
    #region Nested types
    /// <summary>Container for nested types declared in the ScanServerData message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// The numbers are the wire values, so changing or reusing one breaks compatibility with data
      /// already encoded. Zero is the default, the value an unset field reads as.
      /// </summary>
      public enum ScanServerStatus {
        [pbr::OriginalName("SCAN_SERVER_STATUS_SCANNING_UNSPECIFIED")] ScanningUnspecified = 0,
        [pbr::OriginalName("SCAN_SERVER_STATUS_ERRORS")] Errors = 1,
        [pbr::OriginalName("SCAN_SERVER_STATUS_SUCCESS")] Success = 2,
        [pbr::OriginalName("SCAN_SERVER_STATUS_SERVER_DOWN")] ServerDown = 3,
        [pbr::OriginalName("SCAN_SERVER_STATUS_SCANNING")] Scanning = 4,
      }

    }
    #endregion

  }

  /// <summary>
  /// Request carrying a ScanningQueueMessage together with InstallKey and ClientKey strings as
  /// fields 1 to 3.
  /// </summary>
  public sealed class SendQueueInfoRequest : pb::IMessage<SendQueueInfoRequest>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<SendQueueInfoRequest> _parser = new pb::MessageParser<SendQueueInfoRequest>(() => new SendQueueInfoRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SendQueueInfoRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the API's descriptor message list. It must stay in step with how the descriptor
      // orders its messages.
      get { return global::Ralvorix.ServiceStatusAPI.GRPC.ServicestatusApiReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "Message" field.</summary>
    public const int MessageFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. Unlike the string fields, the getter returns null here
    /// rather than an empty instance.
    /// </summary>
    private global::Ralvorix.ServiceStatusAPI.GRPC.ScanningQueueMessage message_;

    /// <summary>Field number for the "InstallKey" field.</summary>
    public const int InstallKeyFieldNumber = 2;
    private string installKey_ = "";

    /// <summary>Field number for the "ClientKey" field.</summary>
    public const int ClientKeyFieldNumber = 3;
    private string clientKey_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendQueueInfoRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendQueueInfoRequest(SendQueueInfoRequest other) : this() {
      // Deep-copies the nested message with Clone, so changing the copy's Message does not affect
      // the original.
      message_ = other.message_ != null ? other.message_.Clone() : null;
      installKey_ = other.installKey_;
      clientKey_ = other.clientKey_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendQueueInfoRequest Clone() {
      return new SendQueueInfoRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ServiceStatusAPI.GRPC.ScanningQueueMessage Message {
      get { return message_; }
      set {
        // No null check: assigning null clears the field, and it is then skipped when writing.
        message_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InstallKey {
      get { return installKey_; }
      set {
        installKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientKey {
      get { return clientKey_; }
      set {
        clientKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SendQueueInfoRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SendQueueInfoRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side, then compares by ScanningQueueMessage's own
      // Equals.
      if (!object.Equals(Message, other.Message)) return false;
      if (InstallKey != other.InstallKey) return false;
      if (ClientKey != other.ClientKey) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Checks the backing field for null before hashing, so an absent message adds nothing to the
      // hash.
      if (message_ != null) hash ^= Message.GetHashCode();
      if (InstallKey.Length != 0) hash ^= InstallKey.GetHashCode();
      if (ClientKey.Length != 0) hash ^= ClientKey.GetHashCode();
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
      if (message_ != null) {
        // Tag 10 is field 1 with wire type 2. WriteMessage writes the nested message's length
        // before its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Message);
      }
      if (InstallKey.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(InstallKey);
      }
      if (ClientKey.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ClientKey);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (message_ != null) {
        // ComputeMessageSize includes the length prefix as well as the nested message's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message);
      }
      if (InstallKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InstallKey);
      }
      if (ClientKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SendQueueInfoRequest other) {
      if (other == null) {
        return;
      }
      // The nested message is merged field by field rather than replaced. An empty one is created
      // first if this side has none, so fields set only here survive.
      if (other.message_ != null) {
        if (message_ == null) {
          Message = new global::Ralvorix.ServiceStatusAPI.GRPC.ScanningQueueMessage();
        }
        Message.MergeFrom(other.Message);
      }
      if (other.InstallKey.Length != 0) {
        InstallKey = other.InstallKey;
      }
      if (other.ClientKey.Length != 0) {
        ClientKey = other.ClientKey;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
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
            // Creating the instance only when absent means a second occurrence of field 1 merges
            // into the first instead of replacing it.
            if (message_ == null) {
              Message = new global::Ralvorix.ServiceStatusAPI.GRPC.ScanningQueueMessage();
            }
            input.ReadMessage(Message);
            break;
          }
          case 18: {
            InstallKey = input.ReadString();
            break;
          }
          // Tag 26 is field 3 with wire type 2, a length-delimited string.
          case 26: {
            ClientKey = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same pattern as SendQueueInfoRequest, except the nested message is an InstallationDataMessage
  /// and a fourth string field, LsVersion, is added.
  /// </summary>
  public sealed class SendStatusInfoRequest : pb::IMessage<SendStatusInfoRequest>
      , pb::IBufferMessage
  {
    private static readonly pb::MessageParser<SendStatusInfoRequest> _parser = new pb::MessageParser<SendStatusInfoRequest>(() => new SendStatusInfoRequest());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SendStatusInfoRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 6 in the API's descriptor message list. It must match the declared order of messages
      // there.
      get { return global::Ralvorix.ServiceStatusAPI.GRPC.ServicestatusApiReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "Message" field.</summary>
    public const int MessageFieldNumber = 1;
    /// <summary>
    /// Null means absent. The getter then returns null rather than a default instance.
    /// </summary>
    private global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage message_;

    /// <summary>Field number for the "InstallKey" field.</summary>
    public const int InstallKeyFieldNumber = 2;
    private string installKey_ = "";

    /// <summary>Field number for the "ClientKey" field.</summary>
    public const int ClientKeyFieldNumber = 3;
    private string clientKey_ = "";

    /// <summary>Field number for the "LsVersion" field.</summary>
    public const int LsVersionFieldNumber = 4;
    private string lsVersion_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendStatusInfoRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendStatusInfoRequest(SendStatusInfoRequest other) : this() {
      // The nested InstallationDataMessage is cloned, and the three strings are shared as
      // immutable references.
      message_ = other.message_ != null ? other.message_.Clone() : null;
      installKey_ = other.installKey_;
      clientKey_ = other.clientKey_;
      lsVersion_ = other.lsVersion_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SendStatusInfoRequest Clone() {
      return new SendStatusInfoRequest(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage Message {
      get { return message_; }
      set {
        message_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InstallKey {
      get { return installKey_; }
      set {
        installKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientKey {
      get { return clientKey_; }
      set {
        clientKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LsVersion {
      get { return lsVersion_; }
      set {
        // Rejects null like the other string setters. Assign "" to leave LsVersion unset on the
        // wire.
        lsVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SendStatusInfoRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SendStatusInfoRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the nested messages by value, and two absent messages count as equal.
      if (!object.Equals(Message, other.Message)) return false;
      if (InstallKey != other.InstallKey) return false;
      if (ClientKey != other.ClientKey) return false;
      if (LsVersion != other.LsVersion) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (message_ != null) hash ^= Message.GetHashCode();
      if (InstallKey.Length != 0) hash ^= InstallKey.GetHashCode();
      if (ClientKey.Length != 0) hash ^= ClientKey.GetHashCode();
      if (LsVersion.Length != 0) hash ^= LsVersion.GetHashCode();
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
      if (message_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Message);
      }
      if (InstallKey.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(InstallKey);
      }
      if (ClientKey.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ClientKey);
      }
      if (LsVersion.Length != 0) {
        // Tag 34 is field 4 with wire type 2. An empty LsVersion is omitted.
        output.WriteRawTag(34);
        output.WriteString(LsVersion);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (message_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message);
      }
      if (InstallKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InstallKey);
      }
      if (ClientKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientKey);
      }
      if (LsVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LsVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SendStatusInfoRequest other) {
      if (other == null) {
        return;
      }
      // Merges into the existing nested message, creating an empty one first if needed. Fields set
      // only on this side are kept.
      if (other.message_ != null) {
        if (message_ == null) {
          Message = new global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage();
        }
        Message.MergeFrom(other.Message);
      }
      if (other.InstallKey.Length != 0) {
        InstallKey = other.InstallKey;
      }
      if (other.ClientKey.Length != 0) {
        ClientKey = other.ClientKey;
      }
      if (other.LsVersion.Length != 0) {
        LsVersion = other.LsVersion;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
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
            // A repeated field 1 in the input is merged into the same instance rather than
            // replacing it.
            if (message_ == null) {
              Message = new global::Ralvorix.ServiceStatusAPI.GRPC.InstallationDataMessage();
            }
            input.ReadMessage(Message);
            break;
          }
          case 18: {
            InstallKey = input.ReadString();
            break;
          }
          case 26: {
            ClientKey = input.ReadString();
            break;
          }
          case 34: {
            // A later LsVersion in the same input overwrites an earlier one.
            LsVersion = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
