// Stand-in for OpenNETCF.Win32.RegistryKey (OpenNETCF's registry wrapper for Windows CE), which
// no package registry serves. It holds only the members this program calls and hands the work on
// to the framework's own registry (Microsoft.Win32, kept in files under Mono).
using System;

namespace OpenNETCF.Win32
{
	/// <summary>
	/// A key of the registry, opened on one of the root hives that RootKeys names.
	/// </summary>
	public sealed class RegistryKey
	{
		private Microsoft.Win32.RegistryKey key;

		internal RegistryKey(uint handle, string name, bool writable, bool isRoot)
		{
			switch ((RootKeys)handle)
			{
				case RootKeys.ClassesRoot: key = Microsoft.Win32.Registry.ClassesRoot; break;
				case RootKeys.CurrentUser: key = Microsoft.Win32.Registry.CurrentUser; break;
				case RootKeys.LocalMachine: key = Microsoft.Win32.Registry.LocalMachine; break;
				default: key = Microsoft.Win32.Registry.Users; break;
			}
		}

		private RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			this.key = key;
		}

		/// <summary>
		/// Opens the subkey for writing, creating it when it does not exist.
		/// </summary>
		public RegistryKey CreateSubKey(string subkey)
		{
			return new RegistryKey(key.CreateSubKey(subkey));
		}

		public int ValueCount
		{
			get { return key.ValueCount; }
		}

		/// <summary>
		/// The value names sorted, so that MRU0, MRU1, ... come back in the order they were
		/// written (the store itself keeps no order).
		/// </summary>
		public string[] GetValueNames()
		{
			string[] names = key.GetValueNames();
			Array.Sort(names, StringComparer.Ordinal);
			return names;
		}

		/// <summary>
		/// A string value comes back without the '\0' terminator that a REG_SZ write adds.
		/// </summary>
		public object GetValue(string name)
		{
			object value = key.GetValue(name);
			string s = value as string;
			return s == null ? value : s.TrimEnd('\0');
		}

		public void SetValue(string name, object value)
		{
			key.SetValue(name, value);
		}

		public void DeleteValue(string name)
		{
			key.DeleteValue(name);
		}

		public void Close()
		{
			key.Close();
		}
	}
}
