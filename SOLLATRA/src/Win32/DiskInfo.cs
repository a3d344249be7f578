/*
 * Lists USB disks through WMI and pairs each with its logical drives. GetConnectedUSBDiskList
 * merges logical-disk-to-partition and disk-drive-to-partition links into one dictionary keyed by
 * partition DeviceID, then matches each USB drive of nonzero size against those entries by its
 * Name and appends the logical drives of every matching partition to its LogicalPath. Instances
 * are mutable field holders; Invalid and Clone return new objects.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace SOLLATRA.Win32
{
	/// <summary>
	/// Describes a disk connected to the system
	/// </summary>
	public class DiskInfo : ICloneable
	{
		public string LogicalPath;
		public string PhysicalPath;
		public string DiskModel;
		public ulong TotalSectors;
		public uint BytesPerSector;

		/// <summary>
		/// Gets the list of USB disks currently connected, along with their logical drives
		/// </summary>
		public static List<DiskInfo> GetConnectedUSBDiskList()
		{
			List<DiskInfo> disks = new List<DiskInfo>();
			using ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher("\\root\\cimv2", "SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB' AND Size>0");
			using ManagementObjectSearcher diskPartitionSearcher = new ManagementObjectSearcher("\\root\\cimv2", "SELECT * FROM Win32_DiskDriveToDiskPartition");
			using ManagementObjectSearcher logicalPartitionSearcher = new ManagementObjectSearcher("\\root\\cimv2", "SELECT * FROM Win32_LogicalDiskToPartition");
			// Either link pass may create an entry, so a partition seen in only one pass still
			// exists with its other list empty.
			Dictionary<string, DriveToDisk> partitions = new Dictionary<string, DriveToDisk>();

			using ManagementObjectCollection logicalLinks = logicalPartitionSearcher.Get();
			foreach (ManagementBaseObject link in logicalLinks)
			{
				using ManagementObject partition = new ManagementObject(link.Properties["Antecedent"].Value as string);
				using ManagementObject logicalDisk = new ManagementObject(link.Properties["Dependent"].Value as string);
				// In this pass Antecedent is the partition and Dependent the logical disk; each
				// path is opened to read its DeviceID.
				string partitionId = partition.Properties["DeviceID"].Value as string;
				string logicalId = logicalDisk.Properties["DeviceID"].Value as string;
				if (!partitions.ContainsKey(partitionId))
					partitions.Add(partitionId, new DriveToDisk());
				partitions[partitionId].LogicalDrives.Add(logicalId);
				link.Dispose();
			}

			using ManagementObjectCollection diskLinks = diskPartitionSearcher.Get();
			foreach (ManagementBaseObject link in diskLinks)
			{
				using ManagementObject physicalDisk = new ManagementObject(link.Properties["Antecedent"].Value as string);
				using ManagementObject partition = new ManagementObject(link.Properties["Dependent"].Value as string);
				// Roles here are physical disk as Antecedent and partition as Dependent.
				string partitionId = partition.Properties["DeviceID"].Value as string;
				string physicalId = physicalDisk.Properties["DeviceID"].Value as string;
				if (!partitions.ContainsKey(partitionId))
					partitions.Add(partitionId, new DriveToDisk());
				partitions[partitionId].PhysicalDisks.Add(physicalId);
				link.Dispose();
			}

			using ManagementObjectCollection drives = diskSearcher.Get();
			foreach (ManagementBaseObject drive in drives)
			{
				// Invalid builds a new instance on each call, so every drive gets its own object
				// starting with empty paths.
				DiskInfo info = Invalid;
				info.DiskModel = (string)drive.Properties["Model"].Value;
				info.PhysicalPath = (string)drive.Properties["Name"].Value;
				info.TotalSectors = (ulong)drive.Properties["TotalSectors"].Value;
				info.BytesPerSector = (uint)drive.Properties["BytesPerSector"].Value;

				foreach (KeyValuePair<string, DriveToDisk> entry in partitions)
				{
					// A drive whose Name matches no physical DeviceID keeps the empty LogicalPath
					// from Invalid.
					if (!entry.Value.PhysicalDisks.Contains(info.PhysicalPath))
						continue;

					foreach (string logicalDrive in entry.Value.LogicalDrives)
					{
						// Drives are joined with no separator, so partitions E: and F: give
						// LogicalPath "E:F:".
						if (info.LogicalPath == "")
							info.LogicalPath = logicalDrive;
						else
							info.LogicalPath += logicalDrive;
					}
				}

				disks.Add(info);
				drive.Dispose();
			}

			return disks;
		}

		/// <summary>
		/// Gets a new DiskInfo describing no disk
		/// </summary>
		public static DiskInfo Invalid
		{
			get { return new DiskInfo("", "", "INVALID", 0, 0); }
		}

		public DiskInfo(string logicalPath, string physicalPath, string driveModel, ulong totalSectors, uint bytesPerSector)
		{
			LogicalPath = logicalPath;
			PhysicalPath = physicalPath;
			DiskModel = driveModel;
			TotalSectors = totalSectors;
			BytesPerSector = bytesPerSector;
		}

		/// <summary>
		/// Gets the logical path without the drive colon
		/// </summary>
		public string DriveLetter
		{
			// Removes every colon, so "E:" becomes "E" and "E:F:" becomes "EF".
			get { return LogicalPath.Replace(":", ""); }
		}

		public override string ToString()
		{
			// For example, a disk with model X and path E: prints as X : "E:".
			if (DiskModel != "NONE")
				return string.Format("{0} : \"{1}\"", DiskModel, LogicalPath);
			else
				return "None";
		}

		public object Clone()
		{
			return new DiskInfo(LogicalPath, PhysicalPath, DiskModel, TotalSectors, BytesPerSector);
		}

		/// <summary>
		/// Per-partition record of the logical drive IDs and physical disk IDs linked to it by the
		/// two WMI association queries.
		/// </summary>
		private class DriveToDisk
		{
			public List<string> LogicalDrives;
			public List<string> PhysicalDisks;

			public DriveToDisk()
			{
				LogicalDrives = new List<string>();
				PhysicalDisks = new List<string>();
			}
		}
	}
}
