/*
 * Holds application settings: language, schedule and scene names, network and host address bytes,
 * message font size and a minimum interval for IR sends. The parameterless constructor passes "ja"
 * to the language constructor, which sets every property.
 */
using System;

namespace EvbeVik
{
    [Serializable()]
    public class Settings
    {
        public const string LANG_EN = "en";
        public const string LANG_JA = "ja";

        public const string LANG_EN_US = "en-US";
        public const string LANG_JA_JP = "ja-JP";

        public string LANGUAGE { get; set; }

        public const uint TOOLTIP_FONT_SIZE_DEFAULT = 12;
        public const string SCENE_NAME0_JP_STR = @"通常";
        public const string SCENE_NAME_JP_STR = @"シーン";
        public const string SCHEDULE_NAME0_JP_STR = @"なし";
        public const string SCHEDULE_NAME_JP_STR = @"スケジュール";

        public string[] SCHEDULE_NAMES { get; set; }
        public string[] SCENE_NAMES { get; set; }
        public byte NETWORK_ADDR { get; set; }
        public byte HOST_ADDR { get; set; }

        public uint MESSAGE_FONT_SIZE { get; set; }

        public uint IR_SEND_MINIMUM_INTERVAL { get; set; }

        public Settings():this(LANG_JA)
        {

        }

        public Settings(string strLanguage)
        {
            // Here the language is only stored, because the names below come from Resources
            // whatever it is.
            LANGUAGE = strLanguage;

            
            // Index 0 of each array gets its own resource, and the other indices get a prefix plus
            // the index. For example, SCENE_NAMES[6] is the scene prefix plus "6".
            SCHEDULE_NAMES = new string[5];
            SCENE_NAMES = new string[7];

            SCHEDULE_NAMES[0] = Properties.Resources.SCHEDULE_NAME0;
            SCENE_NAMES[0] = Properties.Resources.SCENE_NAME0;

            for (int i = 1; i < SCHEDULE_NAMES.Length; i++)
            {
                SCHEDULE_NAMES[i] = Properties.Resources.SCHEDULE_TEXT + i.ToString();
            }

            for (int i = 1; i < SCENE_NAMES.Length; i++)
            {
                SCENE_NAMES[i] = Properties.Resources.SCENE_TEXT + i.ToString();
            }

            NETWORK_ADDR = 101;
            HOST_ADDR = 1;
            MESSAGE_FONT_SIZE = TOOLTIP_FONT_SIZE_DEFAULT;
            IR_SEND_MINIMUM_INTERVAL = 225;
        }
    }
}
