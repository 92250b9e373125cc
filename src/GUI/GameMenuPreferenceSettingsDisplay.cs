/*
 * Shows the user's sound effect or music volume as four animated tiles attached to a GameMenu. For
 * either percent type, the constructor builds four sprite sheets over one texture and four Animate
 * instances from the same animation set, one per tile slot. Process turns the current volume from
 * AudioManager into an animation index for each slot, plays it and stores the resulting frame.
 * Draw places the four frames side by side relative to the menu. The constructor adds the object
 * to the menu's PreferenceSettingsDisplay list. For the bar type, and any type the switches do not
 * match, Process and Draw do nothing and the per-slot arrays are never created.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MRPG.GUI
{
    public class GameMenuPreferenceSettingsDisplay : MRPGDrawableObject
    {
        #region Fields

        private GameMenu MenuOwner;

        /// <summary>
        /// Chosen once in the constructor; it decides which branch of Process and Draw runs.
        /// </summary>
        private PreferenceSettingsType Type;

        private SpriteSheet sprite2;
        private SpriteSheet sprite3;
        private SpriteSheet sprite4;

        /// <summary>
        /// Indexes 0 to 2 are the hundreds, tens and units slots and index 3 is the last tile; each
        /// slot has its own Animate so the slots can play different animations.
        /// </summary>
        private Animate[] animation;
        /// <summary>
        /// Animation index per slot: a digit from 0 to 9, 11 for a leading slot with no digit, and
        /// 10 for the fourth slot.
        /// </summary>
        private int[] percentAnimation;
        private int[] frameToDraw;  //	Keeps track of the current frame of animation and is drawn

        /// <summary>
        /// Draw adds this to the menu's current position every frame, so the tiles move with the
        /// menu.
        /// </summary>
        public Vector2 RelativePosition;    //  The position relative to the menu owner

        #endregion Fields

        #region Constructors

        public GameMenuPreferenceSettingsDisplay(Scene s, GameMenu menuOwner, PreferenceSettingsType type, string image, SVector2 framesOnSheet,
            int[][] animations, int framesPerSecond, Vector2 relPos, int lay)
        {
            Owner = s;
            MenuOwner = menuOwner;
            Type = type;
            //  Create the animation
            if (Type == PreferenceSettingsType.SoundEffectsVolumePercent || Type == PreferenceSettingsType.MusicVolumePercent)
            {
                // The texture is loaded once and wrapped four times, giving each slot its own
                // SpriteSheet over the same image.
                Texture2D tempSprite = Owner.LoadTexture(image);
                sprite = new SpriteSheet(tempSprite, framesOnSheet);
                sprite2 = new SpriteSheet(tempSprite, framesOnSheet);
                sprite3 = new SpriteSheet(tempSprite, framesOnSheet);
                sprite4 = new SpriteSheet(tempSprite, framesOnSheet);

                animation = new Animate[4];
                percentAnimation = new int[4];
                frameToDraw = new int[4];

                // All slots start on animation 0 and frame 0 until the first Process call.
                for (int i = 0; i <= 3; i++)
                {
                    animation[i] = new Animate(animations, framesPerSecond, false);
                    percentAnimation[i] = 0;
                    frameToDraw[i] = 0;
                }

            }

            RelativePosition = relPos;
            position = MenuOwner.Position + relPos;
            rotation = 0;
            scale = Vector2.One;
            color = Color.White;
            visibility = 1;
            visible = true;
            layer = lay;

            MenuOwner.PreferenceSettingsDisplay.Add(this);

            InitializeDraw();

            return;
        }

        #endregion Constructors

        #region Methods

        public override void Process()
        {
            String numberString;

            // Digits are read from the volume's text and right-aligned into slots 0 to 2, with 11
            // filling slots that have no digit. Examples: 100 gives 1, 0, 0; 45 gives 11, 4, 5; 7
            // gives 11, 11, 7; 0 or any negative value gives 11, 11, 0.
            switch (Type)
            {
                case PreferenceSettingsType.SoundEffectsVolumePercent:
                    numberString = AudioManager.UserSoundEffectVolume.ToString();
                    if (AudioManager.UserSoundEffectVolume >= 100)
                    {
                        percentAnimation[0] = Int32.Parse(numberString[0].ToString());
                        percentAnimation[1] = Int32.Parse(numberString[1].ToString());
                        percentAnimation[2] = Int32.Parse(numberString[2].ToString());
                    }
                    else if (AudioManager.UserSoundEffectVolume < 100 && AudioManager.UserSoundEffectVolume >= 10)
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = Int32.Parse(numberString[0].ToString());
                        percentAnimation[2] = Int32.Parse(numberString[1].ToString());
                    }
                    else if (AudioManager.UserSoundEffectVolume < 10 && AudioManager.UserSoundEffectVolume >= 1)
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = 11;
                        percentAnimation[2] = Int32.Parse(numberString[0].ToString());
                    }
                    else
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = 11;
                        percentAnimation[2] = 0;
                    }

                    // The fourth slot is set to animation 10 on every call, whatever the volume.
                    percentAnimation[3] = 10;

                    for (int i = 0; i <= 3; i++)
                    {
                        // Play receives the slot's index on every call, and AnimateSprite then
                        // gives the frame Draw uses for that slot.
                        animation[i].Play((percentAnimation[i]), false);
                        frameToDraw[i] = animation[i].AnimateSprite();
                    }
                    break;
                // Same digit layout as the sound effect case, read from UserMusicVolume instead.
                case PreferenceSettingsType.MusicVolumePercent:
                    numberString = AudioManager.UserMusicVolume.ToString();
                    if (AudioManager.UserMusicVolume >= 100)
                    {
                        percentAnimation[0] = Int32.Parse(numberString[0].ToString());
                        percentAnimation[1] = Int32.Parse(numberString[1].ToString());
                        percentAnimation[2] = Int32.Parse(numberString[2].ToString());
                    }
                    else if (AudioManager.UserMusicVolume < 100 && AudioManager.UserMusicVolume >= 10)
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = Int32.Parse(numberString[0].ToString());
                        percentAnimation[2] = Int32.Parse(numberString[1].ToString());
                    }
                    else if (AudioManager.UserMusicVolume < 10 && AudioManager.UserMusicVolume >= 1)
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = 11;
                        percentAnimation[2] = Int32.Parse(numberString[0].ToString());
                    }
                    else
                    {
                        percentAnimation[0] = 11;
                        percentAnimation[1] = 11;
                        percentAnimation[2] = 0;
                    }

                    percentAnimation[3] = 10;

                    for (int i = 0; i <= 3; i++)
                    {
                        animation[i].Play((percentAnimation[i]), false);
                        frameToDraw[i] = animation[i].AnimateSprite();
                    }
                    break;
                // Nothing to do for the bar type, which has no per-slot arrays.
                case PreferenceSettingsType.SoundEffectsVolumeBar:

                    break;
            }

            return;
        }   //	End of the Process Method

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                switch (Type)
                {
                    case PreferenceSettingsType.SoundEffectsVolumePercent:
                        // The four tiles sit one tile width apart, at offsets of -1.5, -0.5, 0.5
                        // and 1.5 widths from the anchor; all use the first sheet's tile width
                        // because the sheets share a texture.
                        sprite.Draw(spriteBatch, frameToDraw[0], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * -1.5f), 0f),
                            color * visibility, rotation, scale);
                        sprite2.Draw(spriteBatch, frameToDraw[1], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * -.5f), 0f),
                            color * visibility, rotation, scale);
                        sprite3.Draw(spriteBatch, frameToDraw[2], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * .5f), 0f),
                             color * visibility, rotation, scale);
                         sprite4.Draw(spriteBatch, frameToDraw[3], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * 1.5f), 0f),
                             color * visibility, rotation, scale);
                        break;
                    // Same layout as the sound effect case.
                    case PreferenceSettingsType.MusicVolumePercent:
                        sprite.Draw(spriteBatch, frameToDraw[0], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * -1.5f), 0f),
                            color * visibility, rotation, scale);
                        sprite2.Draw(spriteBatch, frameToDraw[1], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * -.5f), 0f),
                            color * visibility, rotation, scale);
                        sprite3.Draw(spriteBatch, frameToDraw[2], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * .5f), 0f),
                             color * visibility, rotation, scale);
                        sprite4.Draw(spriteBatch, frameToDraw[3], MenuOwner.Position + RelativePosition + new Vector2((sprite.ImageTileSize.X * 1.5f), 0f),
                             color * visibility, rotation, scale);
                        break;
                    case PreferenceSettingsType.SoundEffectsVolumeBar:

                        break;
                }
            }

            return;
        }   //	End of the Draw Method

        public override void PreRender()
        {
            return;
        }

        #endregion Methods

    }   //	End of the GameMenuPreferenceSettingsDisplay Class
}
