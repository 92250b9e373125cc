/*
 * Applies one per-call tweak to an MRPGDrawableObject. While Active, each Process call runs the
 * branch chosen by Type, which reads or writes the owner's Layer, Visibility, Scale or
 * PositionAdjust. All parameters and running state live in the generic ActionDirective fields,
 * whose meaning changes per branch; the same slot can be a speed in one effect and a phase in
 * another. ImageEffectCreator fills these slots for the common effects. Only ChangeLayerOnce
 * switches itself off, while the two random branches use ActionDirectiveBool as a run-once flag.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MRPG
{
    public class ImageEffect
    {
        public MRPGDrawableObject Owner;
        public ImageEffectType Type;
        /// <summary>
        /// When false, Process does nothing at all.
        /// </summary>
        public bool Active;

        // Giant Container of references it may need
        public bool ActionDirectiveBool;
        public int ActionDirectiveInteger;
        public float ActionDirectiveFloat;
        public float ActionDirectiveFloat_2;
        public float ActionDirectiveFloat_3;
        public float ActionDirectiveFloat_4;
        public Vector2 ActionDirectiveVector2;
        public string ActionDirectiveString;
        public Color ActionDirectiveColor;

        public ImageEffect(MRPGDrawableObject owner, ImageEffectType type, bool act, bool adb, int adi, float adf, float adf2, float adf3, float adf4, Vector2 adv2, string ads, Color adc)
        {
            Owner = owner;
            Type = type;
            Active = act;
            ActionDirectiveBool = adb;
            ActionDirectiveInteger = adi;
            ActionDirectiveFloat = adf;
            ActionDirectiveFloat_2 = adf2;
            ActionDirectiveFloat_3 = adf3;
            ActionDirectiveFloat_4 = adf4;
            ActionDirectiveVector2 = adv2;
            ActionDirectiveString = ads;
            ActionDirectiveColor = adc;
        }

        /// <summary>
        /// Each call advances the effect by one step, so every speed slot below is an amount per
        /// call.
        /// </summary>
        public void Process()
        {
            if (Active == true)
            {
                switch (Type)
                {
                    case ImageEffectType.PositionRandomVelocity:
                        break;


                    case ImageEffectType.PositionRandomDirection:
                        break;



                    // Sets the owner's layer from ActionDirectiveInteger and turns the effect off,
                    // so it acts exactly once.
                    case ImageEffectType.ChangeLayerOnce: // ChangeLayerOnce
                        Owner.Layer = ActionDirectiveInteger;
                        Active = false;
                        break;


                    // Bounces ActionDirectiveFloat between 0 and ActionDirectiveInteger by
                    // ActionDirectiveFloat_2 per call, with ActionDirectiveBool as the direction
                    // (true means rising). Visibility is capped at 1, so a bound above 1 adds a
                    // hold at full opacity. With bound 2 and step 0.05, the owner fades in over 20
                    // calls, stays fully visible for 40, then fades out over 20.
                    case ImageEffectType.PressStartFade:
                        if (ActionDirectiveBool == true)
                        {
                            ActionDirectiveFloat += ActionDirectiveFloat_2;
                            if (ActionDirectiveFloat >= (float)ActionDirectiveInteger)
                            {
                                ActionDirectiveFloat = (float)ActionDirectiveInteger;
                                ActionDirectiveBool = false;
                            }
                        }
                        else
                        {
                            ActionDirectiveFloat -= ActionDirectiveFloat_2;
                            // Reaching 0 turns the direction back to rising. The creator starts
                            // with false and 0, so the first call clamps at 0 and heads upward.
                            if (ActionDirectiveFloat <= 0)
                            {
                                ActionDirectiveFloat = 0;
                                ActionDirectiveBool = true;
                            }
                        }

                        if (ActionDirectiveFloat >= 1.0f) // the visibility is only if the value is less than 1, so if above it needs to be set back to one
                        {
                            Owner.Visibility = 1.0f;
                        }
                        else
                        {
                            Owner.Visibility = ActionDirectiveFloat;
                        }

                        break;


                    // Steps Visibility by ActionDirectiveFloat toward ActionDirectiveFloat_2 and
                    // clamps on arrival; ActionDirectiveBool chooses down (true) or up. A step
                    // happens only from the matching side, so a fade-out whose owner is already
                    // below the goal leaves it alone. The effect stays active after arriving and
                    // simply holds the value.
                    case ImageEffectType.LinearFade: // LinearFade
                        if (ActionDirectiveBool == true) // if fading out
                        {
                            if (Owner.Visibility > ActionDirectiveFloat_2) // if above the the fade goal
                            {
                                Owner.Visibility -= ActionDirectiveFloat;
                                if (Owner.Visibility <= ActionDirectiveFloat_2)
                                {
                                    Owner.Visibility = ActionDirectiveFloat_2;
                                }
                            }
                        }
                        else // if fading in
                        {
                            if (Owner.Visibility < ActionDirectiveFloat_2) // if below the the fade goal
                            {
                                Owner.Visibility += ActionDirectiveFloat;
                                if (Owner.Visibility >= ActionDirectiveFloat_2)
                                {
                                    Owner.Visibility = ActionDirectiveFloat_2;
                                }
                            }
                        }
                        break;


                    // Moves both scale axes toward ActionDirectiveFloat_2 by ActionDirectiveFloat
                    // per call, judging progress by X alone. Example shrinking from 1 toward 0.5
                    // by 0.3: 0.7, then 0.4, which the check below raises to 0.5.
                    case ImageEffectType.LinearScale: // LinearScale
                        if (ActionDirectiveBool == true) // if shrinking
                        {
                            if (Owner.Scale.X > ActionDirectiveFloat_2) // if above the the scale goal
                            {
                                Owner.Scale = new Vector2(Owner.Scale.X - ActionDirectiveFloat, Owner.Scale.Y - ActionDirectiveFloat);
                            }

                            // This check runs on every call, not only after a step. Once X is at
                            // the goal, the scale is forced to a uniform (goal, goal) each call,
                            // even if Y started different.
                            if (Owner.Scale.X <= ActionDirectiveFloat_2)
                            {
                                Owner.Scale = new Vector2(ActionDirectiveFloat_2,ActionDirectiveFloat_2);
                            }
                        }
                        else // if growing
                        {
                            if (Owner.Scale.X < ActionDirectiveFloat_2) // if below the the scale goal
                            {
                                Owner.Scale = new Vector2(Owner.Scale.X + ActionDirectiveFloat, Owner.Scale.Y + ActionDirectiveFloat);
                            }

                            if (Owner.Scale.X >= ActionDirectiveFloat_2)
                            {
                                Owner.Scale = new Vector2(ActionDirectiveFloat_2, ActionDirectiveFloat_2);
                            }
                        }
                        break;


                    // ActionDirectiveFloat is a phase in radians, advanced by
                    // ActionDirectiveFloat_2. The offset is sin(phase) times the amplitude in
                    // ActionDirectiveFloat_3, so it swings between plus and minus that amplitude.
                    // PositionAdjust is overwritten each call rather than accumulated.
                    case ImageEffectType.PositionXWave: // PositionXWave
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed
                        
                        // store to adv
                        ActionDirectiveVector2 = new Vector2((float)(Math.Sin(ActionDirectiveFloat) * ActionDirectiveFloat_3), 0);

                        // set the adjust
                        Owner.PositionAdjust = ActionDirectiveVector2;
                        break;


                    // Same as the X wave but on the Y axis, with the X offset held at 0.
                    case ImageEffectType.PositionYWave: // PositionYWave
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed

                        // store to adv
                        ActionDirectiveVector2 = new Vector2(0, (float)(Math.Sin(ActionDirectiveFloat) * ActionDirectiveFloat_3));

                        // set the adjust
                        Owner.PositionAdjust = ActionDirectiveVector2;
                        break;


                    case ImageEffectType.PositionClockwiseCircle: // PositionClockwiseCircle
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed

                        // The y term equals -cos(phase) times the radius. At phase 0 the offset is
                        // (0, -r), straight up on a screen whose Y grows downward, and a quarter
                        // turn later it is (r, 0), so the point circles clockwise on screen.
                        float cx = (float)(Math.Sin(ActionDirectiveFloat) * ActionDirectiveFloat_3);
                        float cy = (float)(Math.Sin(ActionDirectiveFloat + (Math.PI / 2.0)) * ActionDirectiveFloat_3 * -1);

                        // set the adjust
                        Owner.PositionAdjust = new Vector2(cx, cy);
                        break;


                    case ImageEffectType.PositionCounterClockWiseCircle: // PositionCounterClockWiseCircle
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed

                        // Negating x mirrors the clockwise path. Phase 0 still gives (0, -r), but
                        // a quarter turn later the offset is (-r, 0), so the circle runs
                        // counterclockwise on screen.
                        float ccx = (float)(Math.Sin(ActionDirectiveFloat) * ActionDirectiveFloat_3 * -1);
                        float ccy = (float)(Math.Sin(ActionDirectiveFloat + (Math.PI / 2.0)) * ActionDirectiveFloat_3 * -1);

                        // set the adjust
                        Owner.PositionAdjust = new Vector2(ccx, ccy);
                        break;


                    // Slowing slide along X: ActionDirectiveFloat rises by ActionDirectiveFloat_2
                    // until clamped at 0, and the offset is its square times
                    // ActionDirectiveFloat_3. Example with start -10, step 1, size 2: offsets 162,
                    // 128, 98 and so on, easing down to 0. A start at or above 0 with a positive
                    // step is clamped at once and gives no offset. ActionDirectiveBool mirrors the
                    // slide to the left side.
                    case ImageEffectType.PositionXSlow: // PositionXSlow
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed

                        if (ActionDirectiveFloat >= 0)
                        {
                            ActionDirectiveFloat = 0;
                        }

                        float scx = ((ActionDirectiveFloat * ActionDirectiveFloat) * ActionDirectiveFloat_3);

                        if (ActionDirectiveBool == true) // start from left side
                        {
                            scx *= -1;
                        }

                        // set the adjust
                        Owner.PositionAdjust = new Vector2(scx, 0);
                        break;


                    case ImageEffectType.PositionYSwoop: // PositionYSwoop
                        ActionDirectiveFloat += ActionDirectiveFloat_2; // adjust for speed

                        if (ActionDirectiveFloat >= 0)
                        {
                            ActionDirectiveFloat = 0;
                        }

                        // The offset is k(t² + t), with t = ActionDirectiveFloat rising to 0 and k
                        // = ActionDirectiveFloat_3. With k = 10: t = -2 gives 20, t = -1 gives 0,
                        // t = -0.5 gives -2.5, and t = 0 gives 0. The owner therefore comes in,
                        // overshoots past zero offset, and settles back.
                        float scy = (ActionDirectiveFloat_3 * (ActionDirectiveFloat * ActionDirectiveFloat)) + (ActionDirectiveFloat_3 * ActionDirectiveFloat);

                        if (ActionDirectiveBool == true) // flip the direction
                        {
                            scy *= -1;
                        }

                        // set the adjust
                        Owner.PositionAdjust = new Vector2(0,scy);
                        break;


                    case ImageEffectType.PositionRandomVelocityDirection: // PositionRandomVelocityDirection
                            // Setup runs once, while ActionDirectiveBool is still true. It picks a
                            // speed between ActionDirectiveFloat and ActionDirectiveFloat_2 and an
                            // angle in radians between ActionDirectiveFloat_3 and
                            // ActionDirectiveFloat_4, each as a whole number plus jitter. The
                            // result is stored as a velocity in ActionDirectiveVector2.
                            if (ActionDirectiveBool == true) // initialize set
                            {
                                // Seeds a fresh Random from the first eight hex digits of a new
                                // Guid rather than from the clock, so effects set up at nearly the
                                // same moment get different sequences.
                                Guid g = Guid.NewGuid();
                                Random random = new Random(int.Parse(g.ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));

                                ActionDirectiveBool = false;
                                // Random.Next throws when its lower bound exceeds its upper, so
                                // each minimum must not exceed its maximum. The upper bound is
                                // exclusive. The jitter of -1.00 to 0.99 added next can cross the
                                // speed bounds, which the two clamps undo.
                                float speed = random.Next((int)ActionDirectiveFloat, (int)ActionDirectiveFloat_2);
                                speed += random.Next(-100, 100) * 0.01f;// bit of randomness

                                if (speed >= ActionDirectiveFloat_2)
                                {
                                    speed = ActionDirectiveFloat_2; 
                                }

                                if (speed <= ActionDirectiveFloat)
                                {
                                    speed = ActionDirectiveFloat;
                                }

                                float direction = random.Next((int)ActionDirectiveFloat_3, (int)ActionDirectiveFloat_4);
                                direction += random.Next(-100, 100) * 0.01f;// bit of randomness

                                // Angle 0 points up the screen and pi/2 points right, because Y
                                // grows downward. The unit vector is then scaled by the speed.
                                ActionDirectiveVector2 = new Vector2((float)Math.Sin(direction), -(float)Math.Cos(direction));

                                ActionDirectiveVector2 *= speed;
                            }

                            // After setup, the same velocity is added to PositionAdjust on every
                            // call, so the owner drifts in a straight line at constant speed with
                            // no stopping point.
                            if (ActionDirectiveBool == false)
                            {
                                Owner.PositionAdjust += ActionDirectiveVector2;
                            }
                        break;



                    
                    // Picks one animation index from ActionDirectiveFloat up to
                    // ActionDirectiveFloat_2 (upper bound exclusive) and passes it to the
                    // animation's Play. Clearing ActionDirectiveBool makes every later call do
                    // nothing.
                    case ImageEffectType.AnimationSingleRandom: // AnimationSingleRandom
                        if (ActionDirectiveBool == true) // initialize set
                        { 
                            Guid g = Guid.NewGuid();
                            Random random = new Random(int.Parse(g.ToString().Substring(0, 8), System.Globalization.NumberStyles.HexNumber));

                            ActionDirectiveBool = false;
                            ActionDirectiveInteger = (random.Next((int)ActionDirectiveFloat, (int)ActionDirectiveFloat_2));

                            // If the owner is not an AnimatedImage, the cast yields null and the
                            // call throws. The empty catch absorbs that, leaving only the chosen
                            // index stored.
                            try // if its a sprite
                            {
                                AnimatedImage animatedImage = Owner as AnimatedImage;

                                animatedImage.Animation.Play(ActionDirectiveInteger,true);
                            }
                            catch
                            {
                            }
                        }
                        break;
                }
            }
        }
    }
}
