/*
 * Holds a set of optional message strings plus a digit texture table, all loaded from a binary
 * stream in case-insensitive alphabetical order of field name. GetTextureNums turns a number into
 * one texture name per decimal digit by indexing textureNums with that digit.
 */
using System;
using System.IO;
using ProtoBuf;
using Math = System.Math;

namespace Metadata
{
	[Serializable]
	internal class MiddleScreenMessageConfig : Config
	{
		public string shopBuySuccess;
		public string shopFeelSuccess;
		public string itemBePutInBag;
		public string addShopcart;
		public string VIPLevelUp;
		public string receiveMailAttach;
		public string playerLevelUp;
		public string normalFreeHallOpen;

		public string[] textureNums;
		public MiddleScreenMessageConfig()
		{}

		public string[] GetTextureNums(int num)
		{
			// For example, 305 gives {textureNums[3], textureNums[0], textureNums[5]}. A digit
			// with no matching entry, or a null table, leaves its slot null, so the result always
			// has one element per character.
			string strNum = num.ToString();
			char[] charNums = strNum.ToCharArray();
			int len = charNums.Length;

			string[] ret = new string[len];
			for (int i = 0; i < len; i++ )
			{
				int digit = 0;
				int.TryParse(charNums[i].ToString(), out digit);
				if (digit >= 0 && textureNums != null && digit < textureNums.Length)
				{
					ret[i] = textureNums[digit];
				}
			}

			return ret;
		}

		protected override void _Load(BinaryReader reader)
		{
			if (reader.ReadBoolean()) { addShopcart = reader.ReadString(); }
			if (reader.ReadBoolean()) { itemBePutInBag = reader.ReadString(); }
			if (reader.ReadBoolean()) { name = reader.ReadString(); }
			if (reader.ReadBoolean()) { normalFreeHallOpen = reader.ReadString(); }
			if (reader.ReadBoolean()) { playerLevelUp = reader.ReadString(); }
			if (reader.ReadBoolean()) { receiveMailAttach = reader.ReadString(); }
			if (reader.ReadBoolean()) { shopBuySuccess = reader.ReadString(); }
			if (reader.ReadBoolean()) { shopFeelSuccess = reader.ReadString(); }
			if (reader.ReadBoolean())
			{
				textureNums = new string[reader.ReadInt32()];
				for (int i_textureNums = 0; i_textureNums < textureNums.Length; i_textureNums++)
				{
					if (reader.ReadBoolean()) { textureNums[i_textureNums] = reader.ReadString(); }
				}
			}
			// VIPLevelUp is read last because the ordering ignores case.
			if (reader.ReadBoolean()) { VIPLevelUp = reader.ReadString(); }
		}
	}
}
