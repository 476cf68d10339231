/*
 * Holds one implanted-device record built from registry data, with ComponentModel display names
 * and descriptions on the fields shown to users. Brand, company, device name, device class and lot
 * raise PropertyChanged only when their value changes, so bound controls refresh once per edit;
 * the other properties are plain. The implanter is kept both as a nested object and as a copied
 * IEN and name, and Reset returns the record to empty strings, zeros, false, DateTime.MinValue and
 * no implanter so it can be reused.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace RenbeLia.Models
{
	public class NLMDeviceSummary : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with the given property name, and the null-conditional call makes
		/// it do nothing when no one is subscribed. Callers pass the property name as a literal
		/// string, so renaming a property also needs that string changed.
		/// </summary>
		private void NotifyPropertyChanged(string info)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
		}

		private ushort ien;
		private string brandName;
		private string companyName;
		private string deviceName;
		private string deviceClass;
		private string lotBatchNumber;
		private DeviceImplantedByClass implantedByField;
		private uint implantedByIEN;
		private string implantedByName;

		public UInt16 IEN
		{
			get => ien;
			set => ien = value;
		}

		[DisplayName("Brand Name"), Description("Name the device is sold under.")]
		public string Brand_Name
		{
			get => brandName;
			set
			{
				// String inequality compares the text, so assigning "Acme" twice raises only one
				// notification, while going from an empty string to null still counts as a change.
				if (value != brandName)
				{
					brandName = value;
					NotifyPropertyChanged("Brand_Name");
				}
			}
		}

		[DisplayName("Company Name")]
		public string Company_Name
		{
			get => companyName;
			set
			{
				if (value != companyName)
				{
					companyName = value;
					NotifyPropertyChanged("Company_Name");
				}
			}
		}

		[DisplayName("Device Name")]
		public string Device_Name
		{
			get => deviceName;
			set
			{
				if (value != deviceName)
				{
					deviceName = value;
					NotifyPropertyChanged("Device_Name");
				}
			}
		}

		[DisplayName("Device Class")]
		public string Device_Class
		{
			get => deviceClass;
			set
			{
				if (value != deviceClass)
				{
					deviceClass = value;
					NotifyPropertyChanged("Device_Class");
				}
			}
		}

		[DisplayName("Device Description")]
		public string Device_Description { get; set; }

		[DisplayName("Catalog Number")]
		public string Catalog_Number { get; set; }

		[DisplayName("Device Count")]
		public string Device_Count { get; set; }

		[DisplayName("Device ID")]
		public string Device_ID { get; set; }

		[DisplayName("Device ID Issuing Agency")]
		public string Device_ID_IssuingAgency { get; set; }

		[DisplayName("Device UDI")]
		public string Device_UDI { get; set; }

		[DisplayName("GMDN Definition")]
		public string GMDN_PT_Definition { get; set; }

		[DisplayName("GMDN Name")]
		public string GMDN_PT_Name { get; set; }

		[DisplayName("Contains Latex")]
		public bool Contains_Latex { get; set; }

		[DisplayName("Lot/Batch #")]
		public string Lot_Batch_Number
		{
			get => lotBatchNumber;
			set
			{
				if (value != lotBatchNumber)
				{
					lotBatchNumber = value;
					NotifyPropertyChanged("Lot_Batch_Number");
				}
			}
		}

		[DisplayName("Manufactured Date")]
		public DateTime Manufactured_Date { get; set; }

		[DisplayName("Expiration Date")]
		public DateTime Expiration_Date { get; set; }

		[DisplayName("HCT/P ID")]
		public bool HCT_P_ID { get; set; }

		[DisplayName("MRI Safety")]
		public string MRI_Safety { get; set; }

		[DisplayName("SNOMED CT ID")]
		public string SNOMED_CT_ID { get; set; }

		[DisplayName("SNOMED CT Name")]
		public string SNOMED_CT_NAME { get; set; }

		[DisplayName("Serial #")]
		public string Serial_Number { get; set; }

		[DisplayName("Version/Model #")]
		public string Version_Model_Number { get; set; }

		public UInt32 ImplantedByIEN
		{
			get => implantedByIEN;
			set => implantedByIEN = value;
		}

		[DisplayName("Implanted By")]
		public string ImplantedByName
		{
			get => implantedByName;
			set => implantedByName = value;
		}

		public DeviceImplantedByClass ImplantedBy
		{
			get => implantedByField;
			// Copies IEN and Name out of the assigned object at the moment of assignment.
			// ImplantedByIEN and ImplantedByName follow it only through this setter, so changing
			// the object's fields later, or calling its Reset, leaves the copies as they were. A
			// null value throws when its IEN is read, after implantedByField has already been
			// replaced.
			set
			{
				implantedByField = value;	// this should make the other two set as well
				implantedByIEN = value.IEN;
				implantedByName = value.Name;
			}
		}

		/// <summary>
		/// Pairs an implanter's IEN with a display name, and its Reset clears them to 0 and an
		/// empty string without touching the copies held by the owning summary.
		/// </summary>
		public class DeviceImplantedByClass
		{
			private uint iENField;
			private string nameField;

			public uint IEN
			{
				get => iENField;
				set => iENField = value;
			}

			public string Name
			{
				get => nameField;
				set => nameField = value;
			}

			public void Reset()
			{
				this.iENField = 0;
				this.nameField = string.Empty;
			}
		}

		[DisplayName("Search Value")]
		public string SearchValue { get; set; }

		/// <summary>
		/// Writes the backing fields of the notifying properties directly, so clearing a record
		/// raises no PropertyChanged for them.
		/// </summary>
		public void Reset()
		{
			this.ien = 0;
			this.brandName = string.Empty;
			this.companyName = string.Empty;
			this.deviceName = string.Empty;
			this.deviceClass = string.Empty;
			this.Device_Description = string.Empty;
			this.Catalog_Number = string.Empty;
			this.Device_Count = string.Empty;
			this.Device_ID = string.Empty;
			this.Device_ID_IssuingAgency = string.Empty;
			this.Device_UDI = string.Empty;
			this.GMDN_PT_Definition = string.Empty;
			this.GMDN_PT_Name = string.Empty;
			this.Contains_Latex = false;
			this.lotBatchNumber = string.Empty;
			// DateTime.MinValue stands for no date, because DateTime cannot hold null.
			this.Manufactured_Date = DateTime.MinValue;
			this.Expiration_Date = DateTime.MinValue;
			this.HCT_P_ID = false;
			this.MRI_Safety = string.Empty;
			this.SNOMED_CT_ID = string.Empty;
			this.SNOMED_CT_NAME = string.Empty;
			this.Serial_Number = string.Empty;
			this.Version_Model_Number = string.Empty;
			this.SearchValue = string.Empty;
			this.implantedByField = null;
			this.implantedByIEN = 0;
			this.implantedByName = string.Empty;
		}
	}
}
