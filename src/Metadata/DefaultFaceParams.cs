/*
 * Reads a block of face settings from a binary stream: boy and girl preset arrays, makeup tables,
 * mesh parameter rows, texture id rows, skin color index lists, two icon ids, list names, two
 * single presets and shop preset arrays. _Load fills them in one pass, in alphabetical order of
 * field name rather than the declaration order below, so whatever writes the stream must use that
 * same order. Reference fields are each preceded by a presence flag, and arrays carry an Int32
 * length. Nested FaceParamConfig and FaceMakeUpConfig objects are created by type name through
 * SerializeObjectFactory and then load themselves from the same reader.
 */
using System;
using System.IO;
using System.Runtime;

namespace Metadata
{
    [Serializable]
    public class DefaultFaceParams : Config
    {
        public DefaultFaceParams()
        {
        }

        /// <summary>
        /// Each read advances the reader, so skipping or reordering any block misaligns every later
        /// field. A truncated stream makes BinaryReader throw partway through; fields assigned
        /// before that point keep their new values and later ones stay unchanged.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // A false flag means the array is absent: create_boy stays null and no length follows
            // in the stream.
            if (reader.ReadBoolean())
            {
                // The Int32 length sizes the array. A negative length makes array creation throw
                // OverflowException. A zero length gives an empty array, and nothing more is read
                // for this block.
                this.create_boy = new FaceParamConfig[reader.ReadInt32()];
                for (int i = 0; i < this.create_boy.Length; i++)
                {
                    // Each slot has its own flag, so a false value leaves that element null inside
                    // a non-null array.
                    if (reader.ReadBoolean())
                    {
                        // The string names the concrete type for SerializeObjectFactory to create.
                        // The cast throws InvalidCastException if the created object is not a
                        // FaceParamConfig.
                        this.create_boy[i] = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                        // The element reads its own fields from the same reader, so it has to
                        // consume exactly its own bytes for the next slot's flag to line up.
                        this.create_boy[i].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // This is a jagged array: the outer length comes first, then each row has a flag
                // and an inner length, then each element has a flag, a type name and its own data.
                // Example: true, 2, true, 1, true, a type name, that element's data, false gives
                // row 0 with one makeup entry and row 1 null.
                this.create_boy_makeup = new FaceMakeUpConfig[reader.ReadInt32()][];
                for (int j = 0; j < this.create_boy_makeup.Length; j++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_boy_makeup[j] = new FaceMakeUpConfig[reader.ReadInt32()];
                        for (int k = 0; k < this.create_boy_makeup[j].Length; k++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.create_boy_makeup[j][k] = (FaceMakeUpConfig)SerializeObjectFactory.Create(reader.ReadString());
                                this.create_boy_makeup[j][k].Load(reader);
                            }
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // Float rows carry a flag per row but none per element, since a float cannot be
                // null; a row of length 3 reads exactly three singles (12 bytes).
                this.create_boy_param = new float[reader.ReadInt32()][];
                for (int l = 0; l < this.create_boy_param.Length; l++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_boy_param[l] = new float[reader.ReadInt32()];
                        for (int m = 0; m < this.create_boy_param[l].Length; m++)
                        {
                            this.create_boy_param[l][m] = reader.ReadSingle();
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                // Same layout as create_boy_param, but the elements are Int32 values.
                this.create_boy_texture = new int[reader.ReadInt32()][];
                for (int n = 0; n < this.create_boy_texture.Length; n++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_boy_texture[n] = new int[reader.ReadInt32()];
                        for (int num = 0; num < this.create_boy_texture[n].Length; num++)
                        {
                            this.create_boy_texture[n][num] = reader.ReadInt32();
                        }
                    }
                }
            }
            // The four girl blocks repeat the layout of the four boy blocks and follow them
            // directly in the stream.
            if (reader.ReadBoolean())
            {
                this.create_girl = new FaceParamConfig[reader.ReadInt32()];
                for (int num2 = 0; num2 < this.create_girl.Length; num2++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_girl[num2] = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                        this.create_girl[num2].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.create_girl_makeup = new FaceMakeUpConfig[reader.ReadInt32()][];
                for (int num3 = 0; num3 < this.create_girl_makeup.Length; num3++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_girl_makeup[num3] = new FaceMakeUpConfig[reader.ReadInt32()];
                        for (int num4 = 0; num4 < this.create_girl_makeup[num3].Length; num4++)
                        {
                            if (reader.ReadBoolean())
                            {
                                this.create_girl_makeup[num3][num4] = (FaceMakeUpConfig)SerializeObjectFactory.Create(reader.ReadString());
                                this.create_girl_makeup[num3][num4].Load(reader);
                            }
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.create_girl_param = new float[reader.ReadInt32()][];
                for (int num5 = 0; num5 < this.create_girl_param.Length; num5++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_girl_param[num5] = new float[reader.ReadInt32()];
                        for (int num6 = 0; num6 < this.create_girl_param[num5].Length; num6++)
                        {
                            this.create_girl_param[num5][num6] = reader.ReadSingle();
                        }
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.create_girl_texture = new int[reader.ReadInt32()][];
                for (int num7 = 0; num7 < this.create_girl_texture.Length; num7++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.create_girl_texture[num7] = new int[reader.ReadInt32()];
                        for (int num8 = 0; num8 < this.create_girl_texture[num7].Length; num8++)
                        {
                            this.create_girl_texture[num7][num8] = reader.ReadInt32();
                        }
                    }
                }
            }
            // Flat Int32 array: a flag, a length, then that many values with no per-element flags.
            if (reader.ReadBoolean())
            {
                this.create_skin_color_index_boy = new int[reader.ReadInt32()];
                for (int num9 = 0; num9 < this.create_skin_color_index_boy.Length; num9++)
                {
                    this.create_skin_color_index_boy[num9] = reader.ReadInt32();
                }
            }
            if (reader.ReadBoolean())
            {
                this.create_skin_color_index_girl = new int[reader.ReadInt32()];
                for (int num10 = 0; num10 < this.create_skin_color_index_girl.Length; num10++)
                {
                    this.create_skin_color_index_girl[num10] = reader.ReadInt32();
                }
            }
            // These two Int32 values have no presence flag and are read every time _Load gets
            // here, so they sit between the skin color blocks and makeup_list_name in every
            // stream.
            this.faceDIYIcon_boy = reader.ReadInt32();
            this.faceDIYIcon_girl = reader.ReadInt32();
            // Each entry in a string array has its own flag; a false value leaves that entry null
            // rather than empty.
            if (reader.ReadBoolean())
            {
                this.makeup_list_name = new string[reader.ReadInt32()];
                for (int num11 = 0; num11 < this.makeup_list_name.Length; num11++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.makeup_list_name[num11] = reader.ReadString();
                    }
                }
            }
            // name belongs to the Config base. It is read in its alphabetical slot, between
            // makeup_list_name and original_boy.
            if (reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // A single nested object uses a flag, a type name, then the object's own data. A false
            // flag leaves original_boy null and moves straight on to the original_girl flag.
            if (reader.ReadBoolean())
            {
                this.original_boy = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.original_boy.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.original_girl = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                this.original_girl.Load(reader);
            }
            if (reader.ReadBoolean())
            {
                this.param_list_name = reader.ReadString();
            }
            // The two shop arrays are the last blocks, and nothing is read after shop_girl.
            if (reader.ReadBoolean())
            {
                this.shop_boy = new FaceParamConfig[reader.ReadInt32()];
                for (int num12 = 0; num12 < this.shop_boy.Length; num12++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.shop_boy[num12] = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                        this.shop_boy[num12].Load(reader);
                    }
                }
            }
            if (reader.ReadBoolean())
            {
                this.shop_girl = new FaceParamConfig[reader.ReadInt32()];
                for (int num13 = 0; num13 < this.shop_girl.Length; num13++)
                {
                    if (reader.ReadBoolean())
                    {
                        this.shop_girl[num13] = (FaceParamConfig)SerializeObjectFactory.Create(reader.ReadString());
                        this.shop_girl[num13].Load(reader);
                    }
                }
            }
        }

        public FaceParamConfig original_boy;

        public FaceParamConfig original_girl;

        /// <summary>
        /// Elements are null wherever their slot flag was false, so code that reads this array must
        /// allow null entries.
        /// </summary>
        public FaceParamConfig[] create_boy;

        public FaceParamConfig[] create_girl;

        /// <summary>
        /// The outer index picks a row and the inner index a float. Rows may be null and may differ
        /// in length.
        /// </summary>
        public float[][] create_boy_param;

        public float[][] create_girl_param;

        /// <summary>
        /// Both levels may hold nulls: whole rows where a row flag was false, and single entries
        /// where an element flag was false.
        /// </summary>
        public FaceMakeUpConfig[][] create_boy_makeup;

        public FaceMakeUpConfig[][] create_girl_makeup;

        public int[][] create_boy_texture;

        public int[][] create_girl_texture;

        /// <summary>
        /// Always overwritten by _Load, even when every flagged field around it is absent.
        /// </summary>
        public int faceDIYIcon_boy;

        public int faceDIYIcon_girl;

        public int[] create_skin_color_index_boy;

        public int[] create_skin_color_index_girl;

        public FaceParamConfig[] shop_boy;

        public FaceParamConfig[] shop_girl;

        /// <summary>
        /// A single string, unlike makeup_list_name, which is an array of strings.
        /// </summary>
        public string param_list_name;

        public string[] makeup_list_name;
    }
}
