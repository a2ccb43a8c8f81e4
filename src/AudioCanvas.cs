/*
 * Holds the game's sound effects as public fields that stay null until LoadContent is called with
 * a ContentManager, which fills each one from an asset under the sounds folder. Other code then
 * reads the fields directly to play them, so LoadContent must run before any sound is used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Beck
{
    // Class home to all the sound effects of the game
    public class AudioCanvas
    {
        public SoundEffect ele_death;
        public SoundEffect missile_explo;
        public SoundEffect missile_launch;
        public SoundEffect exit;
        public SoundEffect recall_chuck;
		public SoundEffect rino_death;
		public SoundEffect rino_break;
        public SoundEffect spider_death;
        public SoundEffect lazer_pew;
        public SoundEffect lazer_splash;
        public SoundEffect super_chuck;
        public SoundEffect throw_chuck;

        public AudioCanvas()
        {
        }

        /// <summary>
        /// All twelve fields are assigned here, in order. If an asset is missing, Load throws and
        /// every field after it stays null; rino_break is loaded last, so it is the first one left
        /// unset.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            // Asset names are relative to the content root and use a backslash to reach the sounds
            // folder.
            ele_death = content.Load<SoundEffect>("sounds\\Elephant death");
            missile_explo= content.Load<SoundEffect>("sounds\\Elephant missile explosion");
            missile_launch= content.Load<SoundEffect>("sounds\\Elephant missile launch");
            exit= content.Load<SoundEffect>("sounds\\Reach exit, end level");
            recall_chuck= content.Load<SoundEffect>("sounds\\Recall Chuck");
            rino_death = content.Load<SoundEffect>("sounds\\Rhino death");
            spider_death = content.Load<SoundEffect>("sounds\\Spider death");
            lazer_pew = content.Load<SoundEffect>("sounds\\Spider laser launch");
            lazer_splash = content.Load<SoundEffect>("sounds\\Spider laser explosion");
            super_chuck = content.Load<SoundEffect>("sounds\\superChuck");
            throw_chuck = content.Load<SoundEffect>("sounds\\Throw Chuck");
            rino_break = content.Load<SoundEffect>("sounds\\Rhino shield break");
        }
    }
}
