/*
 * Deserializes shop message strings plus a single default_fill_char from a binary stream. Every
 * string is optional and preceded by a boolean flag, while the char has no flag and sits between
 * deduct_money and fail_buy. _Load visits fields in case-insensitive alphabetical order of their
 * names, which differs from the declaration order, so the writer and this method must agree field
 * by field. One missing or extra read misaligns every later value.
 */
using System;

namespace Metadata
{
    [Serializable]
    internal class ShopWords : Config
    {
        public string will_buy;

        public string fail_buy;

        public string nothing_to_buy;

        public string need_face_diy_name;

        public string sortrule_unsort;

        public string sortrule_pricehigh;

        public string sortrule_pricelow;

        public string sortrule_gamecoin;

        public string buy;

        public string trial;

        public string buy_whole;

        public string buy_all;

        public string trial_whole;

        public string trial_success;

        public string stop_action_first;

        /// <summary>
        /// The only non-string field; it is loaded as a raw char, so it is never null and holds
        /// '\0' until _Load runs.
        /// </summary>
        public char default_fill_char;

        public string will_buy_all_items;

        public string will_send_all_items;

        public string not_enough_money;

        public string select_a_person;

        public string not_in_attention_list;

        public string will_add_to_shopcart;

        public string count_should_not_zero;

        public string send_success;

        public string ask;

        public string no_item_in_shopcart;

        public string nomessage;

        public string too_much_item_inshopcart;

        public string ask_message;

        public string give;

        public string refuse;

        public string left_money;

        public string deduct_money;

        public string game_coin_item_could_not_given;

        public string game_coin_item_could_not_ask;

        public string item_cant_trial_and_throw_to_shopcart;

        public string confirm_buy_hint;

        public string no_item_hint;

        public string hint_buy_wrong_gender;

        public string hint_give_rbind_item_will_cost_r;

        public string hint_buy_success;

        public string ask_when_need_recharge;

        /// <summary>
        /// The constructor assigns nothing; all strings stay null until _Load fills the ones whose
        /// flags are true.
        /// </summary>
        public ShopWords()
        {
        }

        /// <summary>
        /// Each flag-then-string pair reads one Boolean byte and, when it is true, a
        /// length-prefixed string. A false flag consumes only that one byte and leaves the field
        /// untouched.
        /// </summary>
        protected override void _Load(System.IO.BinaryReader reader)
        {
            if (reader.ReadBoolean())
            {
                this.ask = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.ask_message = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.ask_when_need_recharge = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // buy, buy_all and buy_whole are read in that order because a shorter name that is
                // a prefix sorts first. The same holds for trial, trial_success and trial_whole,
                // and for will_buy before will_buy_all_items.
                this.buy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.buy_all = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.buy_whole = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.confirm_buy_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.count_should_not_zero = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.deduct_money = reader.ReadString();
            }
            // ReadChar decodes one character using the reader's encoding, so it may consume more
            // than one byte; with no flag in front of it, it can never be skipped.
            this.default_fill_char = reader.ReadChar();
            if (reader.ReadBoolean())
            {
                this.fail_buy = reader.ReadString();
            }
            // game_coin_item_could_not_ask is read before game_coin_item_could_not_given, although
            // the declarations list the given variant first.
            if (reader.ReadBoolean())
            {
                this.game_coin_item_could_not_ask = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.game_coin_item_could_not_given = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.give = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.hint_buy_success = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.hint_buy_wrong_gender = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.hint_give_rbind_item_will_cost_r = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.item_cant_trial_and_throw_to_shopcart = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.left_money = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // name is inherited from Config and, by the same alphabetical rule, is read
                // between left_money and need_face_diy_name.
                this.name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.need_face_diy_name = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.no_item_hint = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.no_item_in_shopcart = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.nomessage = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.not_enough_money = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.not_in_attention_list = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.nothing_to_buy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.refuse = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.select_a_person = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.send_success = reader.ReadString();
            }
            // The four sortrule_ strings are read as gamecoin, pricehigh, pricelow, unsort, which
            // does not match their declaration order.
            if (reader.ReadBoolean())
            {
                this.sortrule_gamecoin = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.sortrule_pricehigh = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.sortrule_pricelow = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.sortrule_unsort = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.stop_action_first = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.too_much_item_inshopcart = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.trial = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.trial_success = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.trial_whole = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.will_add_to_shopcart = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.will_buy = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                this.will_buy_all_items = reader.ReadString();
            }
            if (reader.ReadBoolean())
            {
                // will_send_all_items is the last value read; nothing in this method checks that
                // the stream ends here.
                this.will_send_all_items = reader.ReadString();
            }
        }
    }
}
