/*
 * Base classes for scene objects: MRPGObject carries an ID, a name and a process priority and
 * registers with its owning Scene. MRPGDrawableObject adds position, rotation, scale, color,
 * visibility and an effect list, plus Draw and PreRender hooks. Subclasses set Owner first and
 * then call Initialize or InitializeDraw, because both register with Owner.
 * SortMRPGProcessPriority orders objects by ascending process priority.
 */
using System.Collections.Generic;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace MRPG
{
    public abstract class MRPGObject
    {
        /// <summary>
        /// Stays 0 until Initialize assigns an ID from GameManager.
        /// </summary>
        protected int id;
        protected string name;
        /// <summary>
        /// Read-only from outside; only subclasses can set it.
        /// </summary>
        protected int processPriority;
        public Scene Owner;
        
        public int ID
        {
            get { return id; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int ProcessPriority
        {
            get { return processPriority; }
        }
        /// <summary>
        /// Owner must already be set, since the object registers itself with that scene here.
        /// </summary>
        public void Initialize(){
            id = GameManager.AssignID();
            Owner.AddObject(this);
        }
        public abstract void Process();
    }

    public abstract class MRPGDrawableObject : MRPGObject
    {
        protected int layer;
        public SpriteSheet sprite;
        protected Vector2 position;
        protected float rotation;
        protected Vector2 scale;
        protected bool visible;
        /// <summary>
        /// Multiplier for the draw color, used as color * visibility in PressStartDirective.Draw.
        /// </summary>
        protected float visibility;
        protected Color color;
        /// <summary>
        /// Null until InitializeDraw creates it.
        /// </summary>
        public List<ImageEffect> Effects;
        /// <summary>
        /// Offset that Draw adds to position, as PressStartDirective.Draw does.
        /// </summary>
        private Vector2 positionAdjust;

        public abstract void Draw(SpriteBatch spriteBatch);
        public abstract void PreRender();

        public int Layer
        {
            get { return layer; }
            set { layer = value; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public Vector2 PositionAdjust
        {
            get { return positionAdjust; }
            set { positionAdjust = value; }
        }
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        public Vector2 Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        public float Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        public Color ObjectColor
        {
            get { return color; }
            set { color = value; }
        }
        /// <summary>
        /// Effects is created before the object is registered for drawing; Initialize then assigns
        /// the ID and registers it for processing.
        /// </summary>
        public void InitializeDraw()
        {
            Effects = new List<ImageEffect>();
            Owner.AddDrawObject(this);
            Initialize();
        }
    }

    public class SortMRPGProcessPriority : IComparer<MRPGObject>
    {
        /// <summary>
        /// Ascending order: priorities 2 and 5 give -1, so List.Sort puts 2 first; equal priorities
        /// give 0, and List.Sort does not keep their original order.
        /// </summary>
        public int Compare(MRPGObject a, MRPGObject b)
        {
            if (a.ProcessPriority > b.ProcessPriority)
                return 1;
            if (a.ProcessPriority < b.ProcessPriority)
                return -1;
            return 0;
        }
    }
}
