/*
 * Draws a boss neck as a row of sprites stretched from a fixed base point to a head avatar,
 * shrinking toward the head. The constructor works out each segment's scale in advance. Process
 * places the segments along the straight line to the head's current position and keeps the layer
 * one below the head's. Draw stamps the neck texture at each segment with its scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using MRPG.Input;

namespace MRPG.RougePuzzle
{
    public class RougePuzzleAvatarBoss01Neck : MRPGDrawableObject
    {
        RougePuzzleAvatar Head { get; set; }
        float[] NeckSegmentScale { get; set; }
        Vector2 BasePosition { get; set; }
        Vector2 HeadPositionOffset { get; set; }
        Vector2[] NeckSegmentPosition { get; set; }

        public RougePuzzleAvatarBoss01Neck(int numberOfSegments, float neckMinimumSize, Vector2 basePosition, RougePuzzleAvatar head, Vector2 headPositionOffset)
        {
            Head = head;
            Owner = Head.Owner;

            NeckSegmentScale = new float[numberOfSegments];
            float neckScale = 1.0f;
            neckScale -= neckMinimumSize;
            // Per-segment shrink step. With 4 segments and minimum 0.2, the step is 0.2 and the
            // scales run 1.0, 0.8, 0.6, 0.4 from base to head.
            neckScale /= numberOfSegments;
            for (int i = 0; i < numberOfSegments; i++)
            {
                NeckSegmentScale[i] = 1.0f - (neckScale * i);
            }
            BasePosition = basePosition;
            HeadPositionOffset = headPositionOffset;
            NeckSegmentPosition = new Vector2[numberOfSegments];
            for (int i = 0; i < numberOfSegments; i++)
            {
                NeckSegmentPosition[i] = new Vector2(0.0f);
            }

            // The texture path is fixed in code, not passed in.
            sprite = new SpriteSheet(Owner.LoadTexture("Images\\\\Enigma Dungeons\\\\boss01HydraNeck"), new SVector2(1));
				
            position = Vector2.Zero;
            visibility = 1;
            visible = true;
            rotation = 0;
            scale = Vector2.One;
            layer = Head.Layer -1;
            InitializeDraw();
        }

        public override void Process()
        {
            Vector2 headPosition = Head.Position + HeadPositionOffset;

            for (int i = 0; i < NeckSegmentPosition.Length; i++)
            {
                float iv = i;
                // t = i / count runs from 0 at the base toward the head without reaching 1. With 4
                // segments, t is 0, 0.25, 0.5 and 0.75.
                NeckSegmentPosition[i] = Vector2.Lerp(BasePosition, headPosition, (iv / NeckSegmentPosition.Length));
            }

            // Refreshed on every call, so layer changes on the head carry over to the neck.
            layer = Head.Layer -1;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < NeckSegmentPosition.Length; i++)
            {
                sprite.Draw(spriteBatch,
                    0,
                    NeckSegmentPosition[i],
                    Color.White,
                    0.0f,
                    new Vector2(1.0f * NeckSegmentScale[i]));
            }
        }
        public override void PreRender()
        {
        }
    }
}
