/// <summary>
/// P/Invoke bindings to the Windows CNG key storage functions in ncrypt.dll.
/// </summary>
internal static class NativeCrypt
{
    [System.Runtime.InteropServices.DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(System.IntPtr hObject);


    [System.Runtime.InteropServices.DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(
        SafeKeyHandle hKey,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
            byte[] pbInput,
        int cbInput,
        System.IntPtr pPaddingInfo,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
            byte[] pbOutput,
        int cbOutput,
        out int pcbResult,
        int dwFlags);


    [System.Runtime.InteropServices.DllImport("ncrypt.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern uint NCryptImportKey(
        SafeProviderHandle hProvider,
        System.IntPtr hImportKey,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            string pszBlobType,
        System.IntPtr pParameterList,
        out SafeKeyHandle phKey,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
            byte[] pbData,
        int cbData,
        uint dwFlags
    );


    [System.Runtime.InteropServices.DllImport("ncrypt.dll", CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(
        out SafeProviderHandle phProvider,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
            string pszProviderName,
        uint dwFlags
    );


    /// <summary>
    /// Every NCrypt call returns a status code where 0 is success; any other value is thrown with
    /// its number as the message.
    /// </summary>
    public static void ThrowIfError(uint hr)
    {
        if (hr != 0 /*ERROR_SUCCESS*/)
            throw new System.InvalidOperationException(hr.ToString());
    }


    [System.Security.SecurityCritical]
    public sealed class SafeKeyHandle: Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }


        /// <summary>
        /// Only a zero handle is invalid here, so a handle of -1 would still be released through
        /// NCryptFreeObject.
        /// </summary>
        public override bool IsInvalid
        {
            get {
                return this.handle == System.IntPtr.Zero;
            }
        }


        /// <summary>
        /// Release succeeds only when NCryptFreeObject returns 0; the SafeHandle frees the key when
        /// disposed or finalized.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NativeCrypt.NCryptFreeObject(this.handle) == 0;
        }
    }


    [System.Security.SecurityCritical]
    public sealed class SafeProviderHandle: Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }


        public override bool IsInvalid
        {
            get {
                return this.handle == System.IntPtr.Zero;
            }
        }


        /// <summary>
        /// Provider handles are freed with the same function as key handles.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NativeCrypt.NCryptFreeObject(this.handle) == 0;
        }
    }


    /// <summary>
    /// Field order and types must keep matching the native buffer descriptor layout, since it is
    /// marshaled by position.
    /// </summary>
    public struct CryptBufferDesc
    {
        public uint Version;
        public int Length;
        public int Offset;
        public int Size;
        public int Reserved;
        public int Count;
    }
}
