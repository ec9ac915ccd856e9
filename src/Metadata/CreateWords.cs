/*
 * Loads two creation message strings plus the inherited name, reading fail_create, name,
 * will_create in alphabetical order, each behind its own presence flag, so a false flag leaves
 * that field unassigned.
 */
using System.IO;



#pragma warning disable 414





namespace Metadata



{



    #region CreateWords



    [System.Serializable]



    internal class CreateWords

        : Config



    {



        public string will_create;

        public string fail_create;

        #region ISerializableMetadataLoadable



        protected override void _Load(BinaryReader reader)



        {



            if (reader.ReadBoolean())



            {



                this.fail_create = reader.ReadString();



            }

            if (reader.ReadBoolean())



            {



                this.name = reader.ReadString();



            }

            if (reader.ReadBoolean())



            {



                this.will_create = reader.ReadString();



            }

        }



        #endregion ISerializableMetadataLoadable

    }



    #endregion CreateWords

}
