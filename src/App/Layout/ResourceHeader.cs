/*
 * Parses a fixed sequence of header fields from the start of a resource file: a type string, a
 * main version number, format and version strings, then file size, data block offset and two scene
 * counts. LoadFile opens the file and runs ReadHeader, and the properties are set only by that
 * read.
 */
using System;
using System.Text;
using System.IO;

namespace App.Layout
{
	public class ResourceHeader
    {
	    private String type;
	    private int mainVersion;
	    private String format;
	    private String version;
	    private int fileSize;
	    private int dataBlockOffset;
	    private int sceneCount;
	    private int sceneCount2;

	    public ResourceHeader(){
	    }
	    /// <summary>
	    /// Collects bytes up to and including a zero terminator and decodes them as ASCII; index -
	    /// 1 drops the terminator.
	    /// </summary>
	    private String ReadString(Stream stream){
	        int index = 0;
	        byte[] bytes = new byte[128];
	        byte b;
	        do {
	            bytes[index++] = b = (byte)stream.ReadByte();
	        } while (b != 0);
	        Encoding utf8 = Encoding.ASCII;
	        String s = utf8.GetString(bytes, 0, index - 1);
	        return s;
	    }

	    /// <summary>
	    /// Treats the four bytes as big-endian: for 00 00 01 02 the loop adds 2, then 1 &lt;&lt; 8,
	    /// giving 258.
	    /// </summary>
	    private int ReadInt(Stream stream){
	        byte[] intBytes = new byte[4];
	        stream.Read(intBytes, 0, 4);
	        int result = 0;
	        for (int i = 0; i < 4; i++){
	            result += intBytes[3 - i] << (8 * i);
	        }
	        return result;
	    }

	    /// <summary>
	    /// The reads must stay in this order, since each one consumes the bytes right after the
	    /// previous field.
	    /// </summary>
	    public void ReadHeader(Stream stream){
	        TypeName = ReadString(stream);
	        MainVersion = ReadInt(stream);
	        Format = ReadString(stream);
	        Version = ReadString(stream);
	        FileSize = ReadInt(stream);
	        DataBlockOffset = ReadInt(stream);
	        SceneCount = ReadInt(stream);
	        SceneCount2 = ReadInt(stream);
	    }

        /// <summary>
        /// Any exception while opening or reading is logged with the file name and turns into
        /// false; fields read before the failure keep their new values.
        /// </summary>
        public bool LoadFile(string fname) {
            try
            {
                using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read))
                {
                    ReadHeader(fs);
                }
            }
            catch (Exception ex) {
                DebugLog.LogFormat("fname={0}, ex={1}", fname, ex);
                return false;
            }

            return true;
        }
	    public override String ToString(){
	        return String.Format("Type={0}, MainVersion={1}, Format={2}, Version={3}, FileSize={4}, DataBlockOffset={5}, SceneCount={6}, SceneCount2={7}", type, mainVersion.ToString(), format, version, fileSize.ToString(), dataBlockOffset.ToString(), sceneCount.ToString(), sceneCount2.ToString());
	    }
	    

	    public String TypeName{
	        get{return this.type;}
	        private set{this.type = value;}
	    }

	    public Int32 MainVersion{
	        get{return this.mainVersion;}
	        private set{this.mainVersion = value;}
	    }

	    public String Format{
	        get{return this.format;}
	        private set{this.format = value;}
	    }

	    public String Version{
	        get{return this.version;}
	        private set{this.version = value;}
	    }

	    public Int32 FileSize{
	        get{return this.fileSize;}
	        private set{this.fileSize = value;}
	    }

	    public Int32 DataBlockOffset{
	        get{return this.dataBlockOffset;}
	        private set{this.dataBlockOffset = value;}
	    }

	    public Int32 SceneCount{
	        get{return this.sceneCount;}
	        private set{this.sceneCount = value;}
	    }

	    public Int32 SceneCount2{
	        get{return this.sceneCount2;}
	        private set{this.sceneCount2 = value;}
	    }
	}
}
