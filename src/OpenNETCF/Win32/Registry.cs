namespace OpenNETCF.Win32
{
	/// <summary>
	/// These are the predefined root keys. The numbers are the Win32 predefined hive handles and
	/// match RootKeys below.
	/// </summary>
	public sealed class Registry
	{
		#region Registry Members
		/// <summary>
		/// Contains the values associated with the current machine.
		/// </summary>
		public static readonly RegistryKey LocalMachine= new RegistryKey(0x80000002, "\\HKEY_LOCAL_MACHINE",true,true);

		/// <summary>
		/// Contains information about the user preferences for the current user.
		/// </summary>
        public static readonly RegistryKey CurrentUser = new RegistryKey(0x80000001, "\\HKEY_CURRENT_USER", true, true);

		/// <summary>
		/// Windows CE doesn't support this Windows reigstry hive.
		/// </summary>
		public static readonly RegistryKey ClassesRoot= new RegistryKey(0x80000000, "\\HKEY_CLASSES_ROOT",true,true);

		/// <summary>
		/// Windows CE doesn't support this Windows reigstry hive
		/// </summary>
		public static readonly RegistryKey Users = new RegistryKey(0x80000003, "\\HKEY_USERS",true,true);
		#endregion

	}

    /// <summary>
    /// These are the same handle values as the keys above. OwnerName's HKEY_CURRENT_USER uses
    /// 0x80000001 as well.
    /// </summary>
    internal enum RootKeys: uint
    {
		ClassesRoot = 0x80000000
		,CurrentUser= 0x80000001
		,LocalMachine = 0x80000002
		,Users = 0x80000003
	}

}
