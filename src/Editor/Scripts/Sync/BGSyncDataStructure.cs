/*
 * Extraction result listing the sheets, each with its header fields and the type chosen for each
 * field. The constructors take an owner but neither store it nor add the new entry to its list, so
 * callers add entries themselves.
 */
using System;
using System.Collections.Generic;

namespace BansheeGz.BGDatabase
{
	public class BGSyncDataStructure
	{
		public readonly List<BGSyncMetaData> metas = new List<BGSyncMetaData>();

		public class BGSyncMetaData
		{
			public readonly string sheetName;
			public readonly List<BGSyncFieldData> fields = new List<BGSyncFieldData>();

			public BGSyncMetaData(BGSyncDataStructure structure, string sheetName)
			{
				this.sheetName = sheetName;
			}
		}

		public class BGSyncFieldData
		{
			public readonly string headerName;
			/// <summary>
			/// Set after construction; null until assigned.
			/// </summary>
			public Type fieldType;

			public BGSyncFieldData(BGSyncMetaData meta, string headerName)
			{
				this.headerName = headerName;
			}
		}
	}
}
