/*
 * The constructor queues Init as an asynchronous long event, and Init applies every Harmony patch
 * in this assembly under one id.
 */
using HarmonyLib;
using Verse;

namespace Music_Manager_Search
{
    public class Mod : Verse.Mod
    {
        public Mod(ModContentPack content) : base(content)
        {
            LongEventHandler.QueueLongEvent(Init, "MusicManagerSearch.LoadingLabel", doAsynchronously: true, null);
        }

        private void Init()
        {
            new Harmony("pelbeza.mmsearch").PatchAll();
        }
    }
}
