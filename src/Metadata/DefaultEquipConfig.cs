/*
 * Defines loaders for default equipment and texture id lists, character creation patterns, scene
 * light positions, material entries and named channel strings, each filling public fields from a
 * binary stream. Config-derived containers read arrays of nested entries by taking a type-name
 * string, passing it to SerializeObjectFactory, casting the result and calling the entry's Load on
 * the same reader, so nested data is interleaved inline with the container's fields. Within every
 * _Load, fields are read in alphabetical order of their names, reference-typed fields sit behind a
 * boolean presence flag, and enums are stored as member names.
 */
using System;



using System.IO;



using Metadata;





#pragma warning disable 414



namespace Metadata

{
    #region VECTOR4



    /// <summary>
    /// Plain four-float value with no loader of its own; LightInfo fills it from four consecutive
    /// floats.
    /// </summary>
    [System.Serializable]

    public struct VECTOR4

    {



        public float x;



        public float y;



        public float z;



        public float w;



        /// <summary>
        /// The this. prefix is required because each parameter hides the field of the same name.
        /// </summary>
        public VECTOR4(float x, float y, float z, float w)

        {

            this.x = x;

            this.y = y;

            this.z = z;

            this.w = w;

        }

    }



    #endregion VECTOR4



    #region DefaultEquipConfig



    /// <summary>
    /// Keeps paired boy and girl int lists per slot plus one unflagged int for each of id_diy_boy
    /// and id_diy_girl.
    /// </summary>
    [System.Serializable]

    public class DefaultEquipConfig

        : Config

    {



        public int[] ids_lower_boy;



        public int[] ids_upper_boy;



        public int[] ids_face_boy;



        public int[] ids_head_boy;



        public int[] ids_foot_boy;



        public int id_diy_boy;

        

        public int[] ids_lower_girl;



        public int[] ids_upper_girl;



        public int[] ids_face_girl;



        public int[] ids_head_girl;



        public int[] ids_foot_girl;



        public int id_diy_girl;



        #region ISerializableMetadataLoadable



        /// <summary>
        /// id_diy_boy and id_diy_girl come first; after them each slot's boy list precedes its girl
        /// list, slots follow the order face, foot, head, lower, upper, and name is last.
        /// </summary>
        protected override void _Load(BinaryReader reader)

        {



            // Read without a presence flag, so these always consume four bytes each and can never
            // be left unassigned.
            this.id_diy_boy = reader.ReadInt32();

            this.id_diy_girl = reader.ReadInt32();

            if (reader.ReadBoolean())

            {

                // A false flag leaves the array null, whereas a true flag with count 0 gives an
                // empty array, so null and empty are distinct outcomes.
                this.ids_face_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_face_boy.Length; ++i)

                {

                    this.ids_face_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_face_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_face_girl.Length; ++i)

                {

                    this.ids_face_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_foot_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_foot_boy.Length; ++i)

                {

                    this.ids_foot_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_foot_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_foot_girl.Length; ++i)

                {

                    this.ids_foot_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_head_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_head_boy.Length; ++i)

                {

                    this.ids_head_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_head_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_head_girl.Length; ++i)

                {

                    this.ids_head_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_lower_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_lower_boy.Length; ++i)

                {

                    this.ids_lower_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_lower_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_lower_girl.Length; ++i)

                {

                    this.ids_lower_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_upper_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_upper_boy.Length; ++i)

                {

                    this.ids_upper_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_upper_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_upper_girl.Length; ++i)

                {

                    this.ids_upper_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }

    #endregion DefaultEquipConfig



    #region RoleCreateConfig



    /// <summary>
    /// A named list of creation patterns, each built through the factory and then loaded from the
    /// same stream.
    /// </summary>
    [System.Serializable]

    public class RoleCreateConfig

        : Config

    {



        public RoleCreateConfig.RoleCreatePattern[] patterns;



        /// <summary>
        /// Declares its own name field, read as part of each pattern's data.
        /// </summary>
        [System.Serializable]

        public class RoleCreatePattern

            : SerializableMetadata

        {



            public Gender gender;



            public int head;



            public int face;



            public int upper;



            public int lower;



            public int foot;



            public int skincolor;



            public string sprite_name;

            

            public string name;

            

            public string[] create_show_action;

            #region ISerializableMetadataLoadable



            /// <summary>
            /// Order: create_show_action, face, foot, gender, head, lower, name, skincolor,
            /// sprite_name, upper. Ints are interleaved with flagged strings, so a shift anywhere
            /// misreads every later value.
            /// </summary>
            protected override void _Load(BinaryReader reader)

            {



                if (reader.ReadBoolean())

                {

                    this.create_show_action = new string[reader.ReadInt32()];

                    for (int i = 0; i < this.create_show_action.Length; ++i)

                    {

                        if (reader.ReadBoolean())

                        {

                            this.create_show_action[i] = reader.ReadString();

                        }

                    }

                }

                this.face = reader.ReadInt32();

                this.foot = reader.ReadInt32();

                // Enum.Parse throws ArgumentException for a name that matches no Gender member; by
                // then create_show_action, face and foot are set and the later fields are not.
                this.gender = ((Gender)Enum.Parse(typeof(Gender), reader.ReadString()));

                this.head = reader.ReadInt32();

                this.lower = reader.ReadInt32();

                if (reader.ReadBoolean())

                {

                    this.name = reader.ReadString();

                }

                this.skincolor = reader.ReadInt32();

                if (reader.ReadBoolean())

                {

                    this.sprite_name = reader.ReadString();

                }

                this.upper = reader.ReadInt32();

            }



            #endregion ISerializableMetadataLoadable

        }





        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {


            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                // Per-element flags let individual patterns be null; a present slot holds a
                // type-name string followed by that pattern's own fields.
                this.patterns = new RoleCreateConfig.RoleCreatePattern[reader.ReadInt32()];

                for (int i = 0; i < this.patterns.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.patterns[i] = ((RoleCreateConfig.RoleCreatePattern)SerializeObjectFactory.Create(reader.ReadString()));

                        // Load finishes before the loop advances, so the next element's flag is
                        // read only after this pattern's bytes are consumed.
                        this.patterns[i].Load(reader);

                    }

                }

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion RoleCreateConfig



    #region DefaultTextureConfig



    /// <summary>
    /// Same per-slot int lists as DefaultEquipConfig but a single list per slot, plus one unflagged
    /// id_empty.
    /// </summary>
    [System.Serializable]

    public class DefaultTextureConfig

        : Config

    {



        public int[] ids_lower;



        public int[] ids_upper;



        public int[] ids_face;



        public int[] ids_head;



        public int[] ids_foot;



        public int id_empty;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            // id_empty sorts ahead of every ids_ list and is read first with no flag.
            this.id_empty = reader.ReadInt32();

            if (reader.ReadBoolean())

            {

                this.ids_face = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_face.Length; ++i)

                {

                    this.ids_face[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_foot = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_foot.Length; ++i)

                {

                    this.ids_foot[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_head = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_head.Length; ++i)

                {

                    this.ids_head[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_lower = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_lower.Length; ++i)

                {

                    this.ids_lower[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_upper = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_upper.Length; ++i)

                {

                    this.ids_upper[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion DefaultTextureConfig





    #region DefaultFaceConfig



    /// <summary>
    /// Only two face lists; the boy list is read before the girl list although the girl list is
    /// declared first.
    /// </summary>
    [System.Serializable]

    public class DefaultFaceConfig

        : Config

    {



        public int[] ids_face_girl;



        public int[] ids_face_boy;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.ids_face_boy = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_face_boy.Length; ++i)

                {

                    this.ids_face_boy[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.ids_face_girl = new int[reader.ReadInt32()];

                for (int i = 0; i < this.ids_face_girl.Length; ++i)

                {

                    this.ids_face_girl[i] = reader.ReadInt32();

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion DefaultFaceConfig





    #region LightInfoInScenes



    /// <summary>
    /// A position tagged with a WorldType; neither field has a presence flag, so both are always
    /// read.
    /// </summary>
    [System.Serializable]



    public class LightInfo : SerializableMetadata

    {



        public WorldType scene;

        public VECTOR4 pos;

        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {

            // C# evaluates arguments left to right, so the four floats map to x, y, z, w in stream
            // order; e.g. 1, 2, 3, 4 gives x = 1 and w = 4.
            this.pos = new VECTOR4(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());

            // pos sorts before scene, so the sixteen bytes of position precede the enum name
            // string.
            this.scene = ((WorldType)Enum.Parse(typeof(WorldType), reader.ReadString()));

        }



        #endregion ISerializableMetadataLoadable

    }





    /// <summary>
    /// Holds a flagged array of LightInfo entries followed by the inherited name.
    /// </summary>
    [System.Serializable]



    public class LightInfoInScenes : Config

    {



        public LightInfo[] lights;

        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.lights = new LightInfo[reader.ReadInt32()];

                for (int i = 0; i < this.lights.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        // The cast throws InvalidCastException if the factory yields something
                        // other than a LightInfo.
                        this.lights[i] = ((LightInfo)SerializeObjectFactory.Create(reader.ReadString()));

                        this.lights[i].Load(reader);

                    }

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion LightInfoInScenes



    #region DiyMaterial



    /// <summary>
    /// reg behind a flag, then type as a plain Int32; SkinMaterial below uses the identical layout.
    /// </summary>
    [System.Serializable]



    public class DiyMaterial

        : SerializableMetadata

    {



        public int type;



        public string reg;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.reg = reader.ReadString();

            }

            this.type = reader.ReadInt32();

        }



        #endregion ISerializableMetadataLoadable

    }





    [System.Serializable]



    public class DiyMaterials

        : Config

    {



        public DiyMaterial[] diymaterials;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            // diymaterials sorts before name, so the list comes first here, whereas SkinMaterials
            // reads name before its list.
            if (reader.ReadBoolean())

            {

                this.diymaterials = new DiyMaterial[reader.ReadInt32()];

                for (int i = 0; i < this.diymaterials.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.diymaterials[i] = ((DiyMaterial)SerializeObjectFactory.Create(reader.ReadString()));

                        this.diymaterials[i].Load(reader);

                    }

                }

            }

            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion DiyMaterial



    #region SkinMaterial



    [System.Serializable]



    public class SkinMaterial

        : SerializableMetadata

    {



        public int type;



        public string reg;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.reg = reader.ReadString();

            }

            this.type = reader.ReadInt32();

        }



        #endregion ISerializableMetadataLoadable

    }





    [System.Serializable]



    public class SkinMaterials

        : Config

    {



        public SkinMaterial[] skinmaterials;



        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            if (reader.ReadBoolean())

            {

                this.name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.skinmaterials = new SkinMaterial[reader.ReadInt32()];

                for (int i = 0; i < this.skinmaterials.Length; ++i)

                {

                    if (reader.ReadBoolean())

                    {

                        this.skinmaterials[i] = ((SkinMaterial)SerializeObjectFactory.Create(reader.ReadString()));

                        this.skinmaterials[i].Load(reader);

                    }

                }

            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion SkinMaterial



    #region RGBNames



    /// <summary>
    /// Six strings, each behind its own flag, followed by an unflagged type.
    /// </summary>
    [System.Serializable]



    public class RGBName

        : SerializableMetadata

    {



        public int type;

        public string rmap_name;

        public string gmap_name;

        public string bmap_name;

        public string rcolor_name;

        public string gcolor_name;

        public string bcolor_name;

        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)

        {



            // Read order is the sorted one: bcolor_name, bmap_name, gcolor_name, gmap_name,
            // rcolor_name, rmap_name, type, the reverse of the declared grouping.
            if (reader.ReadBoolean())

            {

                this.bcolor_name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.bmap_name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.gcolor_name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.gmap_name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.rcolor_name = reader.ReadString();

            }

            if (reader.ReadBoolean())

            {

                this.rmap_name = reader.ReadString();

            }

            // type is last and has no flag, so it always consumes four bytes.
            this.type = reader.ReadInt32();

        }



        #endregion ISerializableMetadataLoadable

    }

    #endregion RGBNames

}
