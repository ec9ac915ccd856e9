/*
 * Defines a small record of three strings (name, sprite and cover) and a config that holds one
 * such record per game mode, both loaded from a binary stream. The config reads its name and then
 * fourteen optional records in alphabetical order of field name. Each present record is created
 * from a type name through SerializeObjectFactory and then fills itself through Load. A missing
 * record leaves its field unchanged, which is null on a freshly built config.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace Metadata
{
    /// <summary>
    /// This derives from SerializableMetadata rather than Config and declares its own name field.
    /// </summary>
    [Serializable]
    class ModeVisualInfo: SerializableMetadata
    {
        public string name;
        public string sprite;
        public string cover;
        /// <summary>
        /// Fields are read as cover, name, sprite, each behind its own presence flag. A false flag
        /// leaves the field unchanged.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // write cover
            if(reader.ReadBoolean())
            {
                this.cover = reader.ReadString();
            }
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write sprite
            if(reader.ReadBoolean())
            {
                this.sprite = reader.ReadString();
            }
        }
    }
    [Serializable]
    class ModeVisualConfig : Config
    {
        /// <summary>
        /// Any of these fields can be null after a load when the stream's flag for it is false.
        /// </summary>
        public ModeVisualInfo star;
        public ModeVisualInfo vos;
        public ModeVisualInfo starLovers;
        public ModeVisualInfo starTouch;
        public ModeVisualInfo starTouchLovers;
        public ModeVisualInfo starTeam;
        public ModeVisualInfo starBubble;
        public ModeVisualInfo starBubbleLovers;
        public ModeVisualInfo starBubbleTeam;
        public ModeVisualInfo starNormalRandom;
        public ModeVisualInfo starNormalRandomLover;
        public ModeVisualInfo starQuestion;
        public ModeVisualInfo starTouchQuestion;
        public ModeVisualInfo starNormalRandomQuestion;
        /// <summary>
        /// The stream holds no field names, so this fixed sequence is the format: name, then star,
        /// starBubble, starBubbleLovers, starBubbleTeam, starLovers, starNormalRandom,
        /// starNormalRandomLover, starNormalRandomQuestion, starQuestion, starTeam, starTouch,
        /// starTouchLovers, starTouchQuestion, and finally vos.
        /// </summary>
        protected override void _Load(BinaryReader reader)
        {
            // write name
            if(reader.ReadBoolean())
            {
                this.name = reader.ReadString();
            }
            // write star
            if(reader.ReadBoolean())
            {
                // Create and Load have to stay paired. Load consumes this record's own flags and
                // strings, so the next presence flag is in position only after it returns.
                this.star = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.star.Load(reader);
            }
            // write starBubble
            if(reader.ReadBoolean())
            {
                // The cast to ModeVisualInfo throws if the factory returns another type.
                this.starBubble = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starBubble.Load(reader);
            }
            // write starBubbleLovers
            if(reader.ReadBoolean())
            {
                this.starBubbleLovers = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starBubbleLovers.Load(reader);
            }
            // write starBubbleTeam
            if(reader.ReadBoolean())
            {
                this.starBubbleTeam = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starBubbleTeam.Load(reader);
            }
            // write starLovers
            if(reader.ReadBoolean())
            {
                this.starLovers = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starLovers.Load(reader);
            }
            // write starNormalRandom
            if(reader.ReadBoolean())
            {
                this.starNormalRandom = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starNormalRandom.Load(reader);
            }
            // write starNormalRandomLover
            if(reader.ReadBoolean())
            {
                // starNormalRandomLover is read before starNormalRandomQuestion because "Lover"
                // sorts before "Question".
                this.starNormalRandomLover = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starNormalRandomLover.Load(reader);
            }
            // write starNormalRandomQuestion
            if(reader.ReadBoolean())
            {
                this.starNormalRandomQuestion = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starNormalRandomQuestion.Load(reader);
            }
            // write starQuestion
            if(reader.ReadBoolean())
            {
                this.starQuestion = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starQuestion.Load(reader);
            }
            // write starTeam
            if(reader.ReadBoolean())
            {
                this.starTeam = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starTeam.Load(reader);
            }
            // write starTouch
            if(reader.ReadBoolean())
            {
                this.starTouch = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starTouch.Load(reader);
            }
            // write starTouchLovers
            if(reader.ReadBoolean())
            {
                this.starTouchLovers = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starTouchLovers.Load(reader);
            }
            // write starTouchQuestion
            if(reader.ReadBoolean())
            {
                this.starTouchQuestion = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.starTouchQuestion.Load(reader);
            }
            // write vos
            if(reader.ReadBoolean())
            {
                // vos is declared second but is read last, after every star record.
                this.vos = (ModeVisualInfo)SerializeObjectFactory.Create(reader.ReadString());
                this.vos.Load(reader);
            }
        }
    }
}
