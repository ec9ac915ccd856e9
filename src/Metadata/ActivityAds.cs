/*
 * Loads a list of ad entries from a binary stream. ActivityAds reads an optional array whose
 * present slots are each created by type name through SerializeObjectFactory and then fill
 * themselves through Ad._Load; the inherited name is read last.
 */
using System;
using System.IO;
using UnityEngine;

namespace Metadata
{
	[Serializable]
	internal class ActivityAds : Config
	{
		[Serializable]
		public class Ad : SerializableMetadata
		{
			public string name;		// 条目名称
			public string iconPath;		// 广告图片地址
			public int show_condition;
			public int condition_param;
			
			
			/// <summary>
			/// Reads condition_param and show_condition as bare Int32 values on either side of two
			/// strings. Each string follows its own presence flag, and a false flag leaves that
			/// string null.
			/// </summary>
			protected override void _Load( BinaryReader reader )
			{
				this.condition_param = reader.ReadInt32();
				if( reader.ReadBoolean() )
				{
					this.iconPath = reader.ReadString();
				}
				if( reader.ReadBoolean() )
				{
					this.name = reader.ReadString();
				}
				
				this.show_condition = reader.ReadInt32();
			}
		}
		
		public Ad[] ads;
		
		protected override void _Load( BinaryReader reader )
		{
			if( reader.ReadBoolean() )
			{
				this.ads = new Ad[reader.ReadInt32()];
				for( int i = 0; i < this.ads.Length; ++i )
				{
					if( reader.ReadBoolean() )
					{
						// Each present slot holds a type-name string and then the element's own
						// fields. A false slot flag leaves a null inside an array that keeps its
						// full length.
						this.ads[i] = (Ad)SerializeObjectFactory.Create( reader.ReadString() );
						this.ads[i].Load( reader );
					}
				}
			}
			if( reader.ReadBoolean() )
			{
				this.name = reader.ReadString();
			}
		}
	}
}
