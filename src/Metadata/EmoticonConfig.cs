/*
 * Loads emoticon entries and voice entries from a binary stream. EmoticonConfig._Load reads a
 * flagged array of each, creating every present element through SerializeObjectFactory from a
 * type-name string and letting that element's Load continue on the same reader, with the inherited
 * name read between the two arrays. Each _Load reads its fields in alphabetical order of field
 * names, with a presence flag before every reference-typed field and before each string array
 * element.
 */
using System;



using System.IO;



using Metadata;





#pragma warning disable 414



namespace Metadata

{
    #region Emoticon

    [System.Serializable]

    internal class Emoticon

        : SerializableMetadata

    {

        public string name;

        public int[] interval;

        public string[] sprites;

        #region ISerializableMetadataLoadable



        /// <summary>
        /// interval holds bare Int32 values while sprites has a flag per element, so a sprites slot
        /// can be null; the two lengths come from separate counts in the stream and need not match.
        /// </summary>
        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.interval = new int[reader.ReadInt32()];

                for (int i = 0; i < this.interval.Length; ++i)

                {

                    this.interval[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.sprites = new string[reader.ReadInt32()];

                for (int i = 0; i < this.sprites.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.sprites[i] = reader.ReadString();

                    }

                }

            }

        }



        #endregion ISerializableMetadataLoadable

    }

    #endregion Emoticon





    #region VoiceLink

    [System.Serializable]

    internal class VoiceLink

        : SerializableMetadata

    {

        public int min_length;

        public int max_length;

        public int[] interval;

        public string[] sprites;

        public string voiceOnPause;

        public string voiceDownloading;

        #region ISerializableMetadataLoadable



        /// <summary>
        /// max_length is read before min_length by alphabetical order, the reverse of declaration;
        /// exchanging the two reads would swap the values without any error.
        /// </summary>
        protected override void _Load(BinaryReader reader)

        {




            if (reader.ReadBoolean())

            {

                this.interval = new int[reader.ReadInt32()];

                for (int i = 0; i < this.interval.Length; ++i)

                {

                    this.interval[i] = reader.ReadInt32();

                }

            }

            this.max_length = reader.ReadInt32();

            this.min_length = reader.ReadInt32();

            if (reader.ReadBoolean())

            {

                this.sprites = new string[reader.ReadInt32()];

                for (int i = 0; i < this.sprites.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.sprites[i] = reader.ReadString();

                    }

                }

            }

            if (reader.ReadBoolean())

            {

                // voiceDownloading precedes voiceOnPause in the stream because D sorts before O.
                this.voiceDownloading = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.voiceOnPause = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }

    #endregion VoiceLink





    #region EmoticonConfig



    [System.Serializable]

    internal class EmoticonConfig

        : Config

    {

        public Emoticon[] emoticons;

        public VoiceLink[] voices;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                // A present element is a type-name string plus the Emoticon's own fields; the cast
                // throws InvalidCastException if the factory yields another type.
                this.emoticons = new Emoticon[reader.ReadInt32()];

                for (int i = 0; i < this.emoticons.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.emoticons[i] = ((Emoticon)SerializeObjectFactory.Create(reader.ReadString()));

                        this.emoticons[i].Load(reader);

                    }

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.voices = new VoiceLink[reader.ReadInt32()];

                for (int i = 0; i < this.voices.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.voices[i] = ((VoiceLink)SerializeObjectFactory.Create(reader.ReadString()));

                        this.voices[i].Load(reader);

                    }

                }

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion EmoticonConfig

}
