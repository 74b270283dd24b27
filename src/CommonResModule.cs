/*
 * On awake, hands the default button sound and the crop harvest sound to ResHolder and makes the
 * button sound the default click for SoundButton.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {
        private static string[] PRE_LOAD_SHADERS = new string[]{
            "Cartoon",
        };

        protected override void OnComAwake()
        {
            HolderCommondAudio();
        }

        private void HolderCommondAudio()
        {
            ResHolder.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON));
            SoundButton.defaultClickSound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);
            ResHolder.S.AddRes(TDConstTable.QueryString(ConstType.SOUND_HARVEST_CROP));
        }
    }
}
