/*
 * Holds invite texts and invite task settings, and each type fills its fields from a BinaryReader
 * in one fixed order that must match the data byte for byte. InviteString owns an array of
 * InviteTitleConfig elements, each created by type name through SerializeObjectFactory before its
 * own _Load runs. InviteConfig reads a plain Int32 array. Every string and array is preceded by a
 * presence flag, and a false flag leaves that field null.
 */
using System;
using System.IO;
using UnityEngine;
using Metadata;

namespace Metadata
{
	[Serializable]
	public class InviteTitleConfig : SerializableMetadata
	{
		public string title;
		public string buttonName;

		protected override void _Load( BinaryReader reader )
		{
			// Reads buttonName before title, following alphabetical rather than declaration order.
			if( reader.ReadBoolean() )
			{
				this.buttonName = reader.ReadString();
			}
			if( reader.ReadBoolean() )
			{
				this.title = reader.ReadString();
			}
		}
	}

	[Serializable]
	public class InviteString : Config
	{
		public string inviteWarning;
		public string notSelectIniteesHint;
		public InviteTitleConfig[] configs;
		public string inviteSucc;

		protected override void _Load( BinaryReader reader )
		{
			if( reader.ReadBoolean() )
			{
				this.configs = new InviteTitleConfig[reader.ReadInt32()];
				for( int i = 0; i < this.configs.Length; ++i )
				{
					if( reader.ReadBoolean() )
					{
						// A false element flag leaves this slot null, but the array still has the
						// full count.
						this.configs[i] = (InviteTitleConfig)SerializeObjectFactory.Create( reader.ReadString() );
						this.configs[i].Load( reader );
					}
				}
			}
			if( reader.ReadBoolean() )
			{
				this.inviteSucc = reader.ReadString();
			}
			if( reader.ReadBoolean() )
			{
				this.inviteWarning = reader.ReadString();
			}
			if( reader.ReadBoolean() )
			{
				this.name = reader.ReadString();
			}
			if( reader.ReadBoolean() )
			{
				this.notSelectIniteesHint = reader.ReadString();
			}
		}
	}

	[Serializable]
	public class InviteConfig : Config
	{
		public int[] tasksNeedFinish;

		protected override void _Load( BinaryReader reader )
		{
			if( reader.ReadBoolean() )
			{
				this.name = reader.ReadString();
			}
			if( reader.ReadBoolean() )
			{
				this.tasksNeedFinish = new int[reader.ReadInt32()];
				for( int i = 0; i < this.tasksNeedFinish.Length; ++i )
				{
					// Int32 elements carry no per-element flag, so an n-length array takes exactly
					// 4n bytes after its count.
					this.tasksNeedFinish[i] = reader.ReadInt32();
				}
			}
		}
	}
}
