/*
 * Builds one chat line from an incoming network protocol or from plain text, and turns it into
 * markup text for display. The public constructor dispatches on the protocol type number. It
 * copies sender, recipient, voice and content fields from the matching message and picks a
 * ChannelType. Some loudspeaker subtypes instead decode a structured payload from the content
 * bytes and replace Content with configured template text. ToString later picks a template by
 * which names are present and whether the local player is sender or recipient, fills it with
 * escaped names, gender colours and the content, and caches the result. Building one wedding
 * notice subtype also updates shared waiting-room state.
 */
using System;
using System.Text;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.IO;
using LANRAREL.Rpcdata;
using DanceGame;
using Activities;
using ListItems;
using Gameplay;
using Metadata;
using UnityEngine;

namespace ActivityControllers
{
    public class ChatMessage2
    {
        public ChatMessage2(Protocol p)
        {
            // Timestamp is set first so it is filled even when the protocol type matches no case;
            // for such types the constructor returns with every other field at its default value.
            this.Timestamp = DateTime.Now;
            switch (p.getProtocolType())
            {
                case 148:
                    {
                        // Whisper messages are the only kind here that fill the recipient fields,
                        // which lets ToString pick a sender-to-recipient template.
                        MessageRecvChat messageRecvChat = p as MessageRecvChat;
                        this.FromId = messageRecvChat.message.from;
                        this.FromVipLevel = messageRecvChat.message.fromvip_level;
                        this.FromName = messageRecvChat.message.fromname.getString();
                        this.FromGender = (Gender)messageRecvChat.message.fromgender;
                        this.ToId = messageRecvChat.message.to;
                        this.ToVipLevel = messageRecvChat.message.tovip_level;
                        this.ToName = messageRecvChat.message.toname.getString();
                        this.ToGender = (Gender)messageRecvChat.message.togender;
                        // A positive voice_length marks a voice message: the file name is decoded
                        // as UTF-8 and the length is kept, and ToString later turns a positive
                        // VoiceLength into a voice token. Content is read on both branches, so a
                        // voice message may still carry text.
                        if (messageRecvChat.message.voice_length > 0L)
                        {
                            this.VoiceFileName = messageRecvChat.message.filename.getUTF8String();
                            this.Content = messageRecvChat.message.content.getString();
                            this.VoiceLength = messageRecvChat.message.voice_length;
                        }
                        else
                        {
                            this.Content = messageRecvChat.message.content.getString();
                        }
                        this.Channel = ChannelType.Whisper;
                        break;
                    }
                case 151:
                    {
                        // Room messages carry no recipient, so ToName stays null and ToString uses
                        // the sender-only template.
                        MessageRecvRoom messageRecvRoom = p as MessageRecvRoom;
                        this.FromId = messageRecvRoom.message.from;
                        this.FromVipLevel = messageRecvRoom.message.vip_level;
                        this.FromName = messageRecvRoom.message.fromname.getString();
                        this.FromGender = (Gender)messageRecvRoom.message.fromgender;
                        if (messageRecvRoom.message.voice_length > 0L)
                        {
                            this.VoiceFileName = messageRecvRoom.message.filename.getUTF8String();
                            this.Content = messageRecvRoom.message.content.getString();
                            this.VoiceLength = messageRecvRoom.message.voice_length;
                        }
                        else
                        {
                            this.Content = messageRecvRoom.message.content.getString();
                        }
                        this.Channel = ChannelType.Current;
                        break;
                    }
                case 157:
                    {
                        MessageRecvHugeSpeaker messageRecvHugeSpeaker = p as MessageRecvHugeSpeaker;
                        this.FromId = messageRecvHugeSpeaker.message.from;
                        this.FromVipLevel = messageRecvHugeSpeaker.message.vip_level;
                        this.FromName = messageRecvHugeSpeaker.message.fromname.getString();
                        this.FromGender = (Gender)messageRecvHugeSpeaker.message.fromgender;
                        if (messageRecvHugeSpeaker.message.voice_length > 0L)
                        {
                            this.VoiceFileName = messageRecvHugeSpeaker.message.filename.getUTF8String();
                            this.Content = messageRecvHugeSpeaker.message.content.getString();
                            this.VoiceLength = messageRecvHugeSpeaker.message.voice_length;
                        }
                        else
                        {
                            this.Content = messageRecvHugeSpeaker.message.content.getString();
                        }
                        // The loudspeaker subtype decides the channel and, for several values, how
                        // the content bytes are read; for subtypes 1, 2 and 4 the raw content text
                        // read above is kept.
                        switch (messageRecvHugeSpeaker.message.type)
                        {
                            case 1:
                                this.Channel = ChannelType.BigHorn;
                                break;
                            case 2:
                                this.Channel = ChannelType.LuxuryHorn;
                                break;
                            case 3:
                                {
                                    // For this subtype the content bytes hold a marshalled
                                    // FactionHugeSpeakerInviteContent rather than text, so the
                                    // Content just read is replaced by the user's words followed
                                    // by a link token of the form [@label factionapply_id_name],
                                    // where label is recruitHornLinkMsg formatted with the faction
                                    // name.
                                    OctetsStream os = new OctetsStream(messageRecvHugeSpeaker.message.content);
                                    FactionHugeSpeakerInviteContent factionHugeSpeakerInviteContent = new FactionHugeSpeakerInviteContent();
                                    os.unmarshal(factionHugeSpeakerInviteContent);
                                    this.Channel = ChannelType.BigHorn;
                                    string arg = string.Format(PlayerIdMapper.GetInstance().GetStrings().recruitHornLinkMsg, factionHugeSpeakerInviteContent.factionname.ToString());
                                    this.Content = string.Format("{0}[@{1} factionapply_{2}_{3}]", new object[]
                                    {
                                    factionHugeSpeakerInviteContent.user_words.ToString(),
                                    arg,
                                    factionHugeSpeakerInviteContent.factionid.ToString(),
                                    factionHugeSpeakerInviteContent.factionname.ToString()
                                    });
                                    break;
                                }
                            case 4:
                                this.Channel = ChannelType.SmallHorn;
                                break;
                            case 5:
                                {
                                    // Same payload and link format as subtype 3; the only
                                    // difference is that the line goes to the LuxuryHorn channel.
                                    OctetsStream os2 = new OctetsStream(messageRecvHugeSpeaker.message.content);
                                    FactionHugeSpeakerInviteContent factionHugeSpeakerInviteContent2 = new FactionHugeSpeakerInviteContent();
                                    os2.unmarshal(factionHugeSpeakerInviteContent2);
                                    this.Channel = ChannelType.LuxuryHorn;
                                    string arg2 = string.Format(PlayerIdMapper.GetInstance().GetStrings().recruitHornLinkMsg, factionHugeSpeakerInviteContent2.factionname.ToString());
                                    this.Content = string.Format("{0}[@{1} factionapply_{2}_{3}]", new object[]
                                    {
                                    factionHugeSpeakerInviteContent2.user_words.ToString(),
                                    arg2,
                                    factionHugeSpeakerInviteContent2.factionid.ToString(),
                                    factionHugeSpeakerInviteContent2.factionname.ToString()
                                    });
                                    break;
                                }
                            case 6:
                                {
                                    this.Channel = ChannelType.SystemMessage;
                                    // The fields must be read in exactly this order and with these
                                    // widths (long, octets, byte, long, octets, byte, int, int) to
                                    // stay aligned with the payload; only the two names and the
                                    // wedding type key are used afterwards.
                                    OctetsStream os3 = new OctetsStream(messageRecvHugeSpeaker.message.content);
                                    long roleid = os3.unmarshal_long();
                                    string wife_name = os3.unmarshal_Octets().getString();
                                    byte marry_times_wife = os3.unmarshal_byte();
                                    long groom = os3.unmarshal_long();
                                    string husband_name = os3.unmarshal_Octets().getString();
                                    byte marry_times_husb = os3.unmarshal_byte();
                                    int wedding_type_key = os3.unmarshal_int();
                                    int index_num = os3.unmarshal_int();
                                    this.Content = Config.Item<MarryConfig>().wedBlessNotify;
                                    // wedBlessNotify is filled with {0} the wife's name, {1} the
                                    // husband's name, {2} the sender's name and {3} the wedding
                                    // type key as text.
                                    this.Content = string.Format(this.Content, new object[]
                                    {
                                        wife_name,
                                        husband_name,
                                        messageRecvHugeSpeaker.message.fromname.getString(),
                                        wedding_type_key.ToString()
                                    });
                                    // Building this message has a side effect. If a waiting room
                                    // is loaded, its bless count goes up by one, and the
                                    // waiting-room UI, when found, is shown the new total.
                                    // Constructing a message from the same protocol twice
                                    // therefore counts it twice.
                                    if (WaitRoomWorld.Instance() != null && WaitRoomWorld.Instance().RoomInfo() != null)
                                    {
                                        WaitRoomWorld.Instance().RoomInfo().total_bless_value += 1;
                                        WaitingRoomController uicontroller = UIControllerManager.GetUIController<WaitingRoomController>("UIWaitingRoomController");
                                        if (uicontroller != null)
                                        {
                                            uicontroller.SetWishNumber(WaitRoomWorld.Instance().RoomInfo().total_bless_value);
                                        }
                                    }
                                    break;
                                }
                            case 7:
                                {
                                    this.Channel = ChannelType.SystemMessage;
                                    // Reads long, octets, long, octets in that order; the ids are
                                    // read only to advance past them to the names.
                                    OctetsStream os4 = new OctetsStream(messageRecvHugeSpeaker.message.content);
                                    long roleid2 = os4.unmarshal_long();
                                    string wife_name2 = os4.unmarshal_Octets().getString();
                                    long groom2 = os4.unmarshal_long();
                                    string husband_name2 = os4.unmarshal_Octets().getString();
                                    this.Content = Config.Item<MarryConfig>().succeseBeCouple;
                                    // succeseBeCouple takes {0} as the wife's name and {1} as the
                                    // husband's.
                                    this.Content = string.Format(this.Content, new object[]
                                    {
                                    wife_name2,
                                    husband_name2
                                    });
                                    break;
                                }
                            case 8:
                                {
                                    this.Channel = ChannelType.SmallHorn;
                                    OctetsStream os5 = new OctetsStream(messageRecvHugeSpeaker.message.content);
                                    MessageBabyBirth messageBabyBirth = new MessageBabyBirth();
                                    os5.unmarshal(messageBabyBirth);
                                    long parent = messageBabyBirth.parent1;
                                    string parentName = messageBabyBirth.parent1_name.getString();
                                    long parent2 = messageBabyBirth.parent2;
                                    string parentName2 = messageBabyBirth.parent2_name.getString();
                                    // With both parent names present the two-name hint is used.
                                    // Otherwise the one-name hint gets whichever name is
                                    // non-empty, falling to parent2's name when parent1's is
                                    // empty, so two empty names yield parent2's empty name.
                                    if (!ExtendedString.IsNullOrEmpty(parentName) && !ExtendedString.IsNullOrEmpty(parentName2))
                                    {
                                        this.Content = string.Format(BabyManager.BabyConfig2.baby_born_hint, parentName, parentName2);
                                    }
                                    else
                                    {
                                        string arg3 = ExtendedString.IsNullOrEmpty(parentName) ? parentName2 : parentName;
                                        this.Content = string.Format(BabyManager.BabyConfig2.baby_born_hint1, arg3);
                                    }
                                    break;
                                }
                            default:
                                // An unknown subtype is only logged; Channel keeps its default
                                // value and Content keeps the raw content text.
                                Debug.Log("MessageHugeSpeakerType(" + messageRecvHugeSpeaker.message.type + ") error");
                                break;
                        }
                        break;
                    }
                case 160:
                    {
                        MessageRecvFaction messageRecvFaction = p as MessageRecvFaction;
                        this.FromId = messageRecvFaction.message.from;
                        this.FromVipLevel = messageRecvFaction.message.vip_level;
                        this.FromName = messageRecvFaction.message.fromname.getString();
                        this.FromGender = (Gender)messageRecvFaction.message.fromgender;
                        if (messageRecvFaction.message.voice_length > 0L)
                        {
                            this.VoiceFileName = messageRecvFaction.message.filename.getUTF8String();
                            this.Content = messageRecvFaction.message.content.getString();
                            this.VoiceLength = messageRecvFaction.message.voice_length;
                        }
                        else
                        {
                            this.Content = messageRecvFaction.message.content.getString();
                        }
                        this.Channel = ChannelType.Club;
                        break;
                    }
                case 161:
                    {
                        // System messages fill only Content and Channel; with FromName null,
                        // ToString shows just the prefix and content.
                        MessageRecvSystem messageRecvSystem = p as MessageRecvSystem;
                        this.Content = messageRecvSystem.message.content.getString();
                        this.Channel = ChannelType.SystemMessage;
                        break;
                    }
                default:
                    return;
            }
        }
        /// <summary>
        /// Builds messages from text rather than from the network. It sets every field except the
        /// vip levels and the voice fields, which stay zero or null, so such messages never render
        /// as voice.
        /// </summary>
        private ChatMessage2(string roleName, string toRoleName, long roleId, long toRoleId, Gender gender, Gender toGender, ChannelType channel, DateTime createTime, string content)
        {
            this.FromId = roleId;
            this.ToId = toRoleId;
            this.FromName = roleName;
            this.ToName = toRoleName;
            this.FromGender = gender;
            this.ToGender = toGender;
            this.Channel = channel;
            this.Timestamp = createTime;
            this.Content = content;
        }

        /// <summary>
        /// Null names make ToString pick the plain prefix-plus-content template, which shows
        /// neither ids nor colours, so the zero ids and Male genders are never displayed.
        /// </summary>
        public static ChatMessage2 CreateSystem(string text)
        {
            return new ChatMessage2(null, null, 0L, 0L, Gender.Male, Gender.Male, ChannelType.SystemMessage, DateTime.Now, text);
        }

        /// <summary>
        /// Same as CreateSystem but on the Club channel.
        /// </summary>
        public static ChatMessage2 CreateFaction(string text)
        {
            return new ChatMessage2(null, null, 0L, 0L, Gender.Male, Gender.Male, ChannelType.Club, DateTime.Now, text);
        }

        /// <summary>
        /// Rewrites each '[' as "[[]" and each ']' as "[]]" and leaves other characters as they
        /// are; for example "a[b]" becomes "a[[]b[]]". This way brackets in a name come out in the
        /// same escaped form used around the channel prefix rather than as bare delimiters. Null or
        /// empty input gives an empty string.
        /// </summary>
        private static string EscapeBrackets(string a)
        {
            if (string.IsNullOrEmpty(a))
            {
                return string.Empty;
            }
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < a.Length; i++)
            {
                char c = a[i];
                if (c == '[')
                {
                    stringBuilder.Append("[[]");
                }
                else if (c != ']')
                {
                    stringBuilder.Append(a[i]);
                }
                else
                {
                    stringBuilder.Append("[]]");
                }
            }
            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            // The text is built once and cached. Because the template depends on LocalPlayer state
            // (the VIP system flag and the local id) at the first call, later changes to that
            // state do not alter an already formatted message.
            if (this.formattedText == null)
            {
                string text = string.Empty;
                // Channels without a case leave the prefix empty, so only the escaped brackets
                // remain.
                switch (this.Channel)
                {
                    case ChannelType.Current:
                        text = this.prefixConfig.current;
                        break;
                    case ChannelType.Whisper:
                        text = this.prefixConfig.whisper;
                        break;
                    case ChannelType.SmallHorn:
                        text = this.prefixConfig.smallhorn;
                        break;
                    case ChannelType.BigHorn:
                        text = this.prefixConfig.bighorn;
                        break;
                    case ChannelType.LuxuryHorn:
                        text = this.prefixConfig.luxuryhorn;
                        break;
                    case ChannelType.Club:
                        text = this.prefixConfig.club;
                        break;
                    case ChannelType.SystemMessage:
                        text = this.prefixConfig.system;
                        break;
                    case ChannelType.Broadcast:
                        text = this.prefixConfig.broadcast;
                        break;
                }
                // Wraps the prefix in the same escaped bracket sequences that EscapeBrackets
                // produces.
                text = "[[]" + text + "[]]";
                string atg;
                // Each name's colour is one of two hex strings chosen by that player's gender; any
                // gender other than Female gets the second.
                string str = (this.FromGender == Gender.Female) ? "FF58DF" : "66B2FD";
                string str2 = (this.ToGender == Gender.Female) ? "FF58DF" : "66B2FD";
                // Template slots are {0} prefix, {1} escaped sender name, {2} FromId, {3} sender
                // colour, {4} escaped recipient name, {5} ToId, {6} recipient colour and {7}
                // content. No sender name gives prefix plus content, and no recipient gives a
                // sender link then a colon. Otherwise the recipient is tested against the local
                // player before the sender, so a whisper whose ids both equal the local player
                // renders as addressed to "you".
                if (string.IsNullOrEmpty(this.FromName))
                {
                    atg = "[-]{0}{7}";
                }
                else if (string.IsNullOrEmpty(this.ToName))
                {
                    if (LocalPlayer.IsVipSystemOpen())
                    {
                        // The sender's VIP level is concatenated straight into the sprite name, so
                        // level 3 gives common_vip_sprite_a3.
                        atg = "[-]{0}[common_vip_sprite_a" + this.FromVipLevel + "][^{3}][@{1} Player_{2}][-]:{7}";
                    }
                    else
                    {
                        atg = "[-]{0}[^{3}][@{1} Player_{2}][-]:{7}";
                    }
                }
                else if (this.ToId == LocalPlayer.GetInstance().GetId())
                {
                    // Local player is the recipient: the sender link is followed by the configured
                    // words for to, you and speak, with no recipient link.
                    atg = "[-]{0}[^{3}][@{1} Player_{2}][-]" + this.prefixConfig.to + this.prefixConfig.you + this.prefixConfig.speak + "{7}";
                }
                else if (this.FromId == LocalPlayer.GetInstance().GetId())
                {
                    // Local player is the sender: the configured you and to words precede the
                    // recipient link, and the sender is not linked.
                    atg = "[-]{0}" + this.prefixConfig.you + this.prefixConfig.to + "[^{6}][@{4} Player_{5}][-]" + this.prefixConfig.speak + "{7}";
                }
                else
                {
                    atg = "[-]{0}[^{3}][@{1} Player_{2}][-]" + this.prefixConfig.to + "[^{6}][@{4} Player_{5}][-]" + this.prefixConfig.speak + "{7}";
                }
                string content;
                if (this.VoiceLength > 0L)
                {
                    // The voice icon comes from the first configured VoiceLink whose min_length
                    // and max_length bounds, both inclusive, contain VoiceLength.
                    VoiceLink voiceLink = Array.Find<VoiceLink>(emoticonConfig.voices, new Predicate<VoiceLink>(this.MatchesVoiceLength));
                    // The voice token packs the channel number, length and file name after
                    // "Voice_", separated by underscores. It is followed by the length divided by
                    // 1000 and rounded up, so a VoiceLength of 2500 shows "3s " before any text.
                    content = string.Concat(new object[]
                    {
                        "[#",
                        voiceLink.voiceOnPause,
                        " Voice_",
                        (int)this.Channel,
                        "_",
                        this.VoiceLength,
                        "_",
                        this.VoiceFileName,
                        "]",
                        Math.Ceiling(this.VoiceLength / 1000.0),
                        "s ",
                        this.Content
                    });
                }
                else
                {
                    content = this.Content;
                }
                // Names pass through EscapeBrackets here. Content is inserted unescaped, so link
                // tokens built in the constructor keep their brackets.
                this.formattedText = string.Format(atg, new object[]
                {
                    text,
                    EscapeBrackets(this.FromName),
                    this.FromId,
                    str,
                    EscapeBrackets(this.ToName),
                    this.ToId,
                    str2,
                    content,
                    this.Timestamp
                });
            }
            return this.formattedText;
        }

        /// <summary>
        /// Predicate for the Array.Find in ToString: true when VoiceLength lies within the link's
        /// inclusive range.
        /// </summary>
        private bool MatchesVoiceLength(VoiceLink pre)
        {
            return this.VoiceLength >= pre.min_length && this.VoiceLength <= pre.max_length;
        }

        /// <summary>
        /// Loaded once for the type and shared by all messages, whereas prefixConfig is fetched per
        /// instance at construction.
        /// </summary>
        private static EmoticonConfig emoticonConfig = Config.Item<EmoticonConfig>();

        public readonly long FromId;

        public readonly long ToId;

        public readonly int FromVipLevel;

        public readonly int ToVipLevel;

        public readonly Gender FromGender;

        public readonly Gender ToGender;

        public readonly string FromName;

        public readonly string ToName;

        public readonly ChannelType Channel;

        public readonly DateTime Timestamp;

        public readonly string VoiceFileName;

        public readonly string Content;

        /// <summary>
        /// Zero for text-only messages; a positive value marks a voice message and selects the
        /// voice token in ToString.
        /// </summary>
        public readonly long VoiceLength;

        /// <summary>
        /// Null until ToString first runs, then holds the formatted line.
        /// </summary>
        private string formattedText;

        private ChatPrefixConfig prefixConfig = Config.Item<ChatPrefixConfig>();
    }
}
