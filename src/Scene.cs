/*
 * A scene owns a set of game objects, drawable objects, cameras and its own content cache. Process
 * runs at most once until ResetProcess clears its flag. It only updates objects when some player
 * lists the scene among its active scenes. Additions and removals are queued and applied around
 * the update pass. Draw sorts drawables by layer and has each camera render them, and
 * DeleteObjects tears everything down and releases the scene's content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MRPG.Input;

namespace MRPG
{
    public class Scene
    {
        public string Name;
        ScenePlacementType placementType { get; set; }
        public ScenePlacementType PlacementOfScene { get { return placementType; } }
        public List<Camera2D> Cameras;
        /// <summary>
        /// Index of the camera currently inside DrawScene during Draw. It equals Cameras.Count
        /// after Draw returns.
        /// </summary>
        public int CurrentCameraDrawing;
        public List<MRPGObject> sceneObjects;
        public List<MRPGObject> SceneObjects { get { return sceneObjects; } }
        public List<MRPGDrawableObject> DrawableSceneObjects { get { return drawSceneObjects; } }

        /// <summary>
        /// Objects queued by AddObject and merged into sceneObjects at the end of Process.
        /// </summary>
        public List<MRPGObject> objectsToAdd;
        /// <summary>
        /// Objects queued for removal, applied at the start of Process when the scene is active.
        /// </summary>
        public List<MRPGObject> objectsToRemove;

        public List<MRPGDrawableObject> drawSceneObjects;
        /// <summary>
        /// Objects run by SingleProcess, which ignores both the processed flag and player activity.
        /// </summary>
        public List<MRPGObject> singleProcessObjects;

        List<SVector2> SpawnPoints { get; set; }

        ContentManager sceneContent;
        public ContentManager SceneContent { get { return sceneContent; } }

        List<string> sceneTextureName { get; set; }
        List<Texture2D> sceneTexture { get; set; }
        List<string> sceneFontName { get; set; }
        List<SpriteFont> sceneFont { get; set; }

        SortMRPGDrawableObjectLayer ol = new SortMRPGDrawableObjectLayer();

        /// <summary>
        /// Set by Process and cleared by ResetProcess, which limits Process to one pass per reset.
        /// </summary>
        bool processed;

        public Scene(ScenePlacementType sceneType)
        {
            GameManager.Scenes.Add(this);
            // A ContentManager of the scene's own, rooted at "Content", so unloading it releases
            // only what this scene loaded.
            sceneContent = new ContentManager(GameManager.GameReference.Services, "Content");
            sceneTextureName = new List<string>();
            sceneTexture = new List<Texture2D>();
            sceneFontName = new List<string>();
            sceneFont = new List<SpriteFont>();
            placementType = sceneType;
            Cameras = new List<Camera2D>();
            sceneObjects = new List<MRPGObject>();
            drawSceneObjects = new List<MRPGDrawableObject>();
            singleProcessObjects = new List<MRPGObject>();
            objectsToAdd = new List<MRPGObject>();
            objectsToRemove = new List<MRPGObject>();
            processed = false;
        }
        public void Process()
        {
            if (!processed)
            {
                bool processMe = false;
                // The scene counts as active if any player's ActiveScenes contains it.
                foreach (Player player in PlayerManager.Players)
                {
                    foreach (Scene scene in player.ActiveScenes)
                    {
                        if (scene.Equals(this))
                        {
                            processMe = true;
                        }
                    }
                }

                if (processMe)
                {
                    foreach (MRPGObject sceneObject in objectsToRemove)
                    {
                        sceneObjects.Remove(sceneObject);
                        // For objects that are not MRPGDrawableObject the cast throws
                        // InvalidCastException, which the empty catch absorbs so the loop
                        // continues.
                        try
                        { drawSceneObjects.Remove((MRPGDrawableObject)sceneObject); }
                        catch { }
                    }
                    objectsToRemove = new List<MRPGObject>();

                    // Objects are updated with foreach over sceneObjects, so objects created
                    // during an update must go through AddObject. Changing the list here would
                    // make the enumeration throw.
                    foreach (MRPGObject sceneObject in sceneObjects)
                    {
                        sceneObject.Process();
                    }

                    foreach (Camera2D camera in Cameras)
                    {
                        // Every camera is updated with a zero vector, after the objects.
                        camera.Update(Vector2.Zero);
                    }
                }

                    // Queued additions are merged even when no player has the scene active. They
                    // take part in updates from the next pass.
                    foreach (MRPGObject o in objectsToAdd)
                    {
                        sceneObjects.Add(o);
                    }
                    objectsToAdd = new List<MRPGObject>();

                    processed = true;
            }
        }
        public void SingleProcess()
        {
            foreach (MRPGObject sO in singleProcessObjects)
            {
                sO.Process();
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Sorting on every Draw makes layer changes made during Process take effect before any
            // camera draws.
            drawSceneObjects.Sort(ol);
            CurrentCameraDrawing = 0;
            foreach (Camera2D camera in Cameras)
            {
                camera.DrawScene(spriteBatch);
                CurrentCameraDrawing++;
            }
        }
        public void PreRender()
        {
            foreach (MRPGDrawableObject dO in drawSceneObjects)
            {
                dO.PreRender();
            }
        }
        public void ResetProcess()
        {
            processed = false;
        }
        
        public void AddObject(MRPGObject o)
        {
            objectsToAdd.Add(o);
        }
        public void AddDrawObject(MRPGDrawableObject o)
        {
            // Added immediately, unlike AddObject. The object is only updated if it is also in
            // sceneObjects.
            drawSceneObjects.Add(o);
        }

        public void DeleteObjects()
        {
            for (int i = 0; i < sceneObjects.Count; i++)
            {
                sceneObjects[i] = null;
            }
            for (int i = 0; i < drawSceneObjects.Count; i++)
            {
                if (drawSceneObjects[i].sprite != null)
                {
                    drawSceneObjects[i].sprite.Delete();
                }
                if (drawSceneObjects[i] != null) drawSceneObjects[i] = null;
            }
            sceneObjects.RemoveRange(0, sceneObjects.Count);
            drawSceneObjects.RemoveRange(0, drawSceneObjects.Count);
            try
            {
                // Failures in Unload and Dispose are swallowed. Afterwards sceneContent is null,
                // so LoadTexture and LoadSpriteFont on this scene throw.
                sceneContent.Unload();
            }
            catch { }
            try
            {
                sceneContent.Dispose();
            }catch {}
            sceneContent = null;
        }

        public Texture2D LoadTexture(string texture)
        {
            int i = 0;
            // Looks up the exact name in parallel lists. A hit returns the cached texture without
            // touching the ContentManager.
            for (i = 0; i <= sceneTextureName.Count - 1; i++)
            {
                if (texture == sceneTextureName[i])
                {
                    return sceneTexture[i];
                }
            }
            Texture2D newTexture = sceneContent.Load<Texture2D>(texture);
            // Name and texture are appended together, so the indices in the two lists stay
            // matched.
            sceneTextureName.Add(texture);
            sceneTexture.Add(newTexture);
            return newTexture;
        }

        public SpriteFont LoadSpriteFont(string font)
        {
            int i = 0;
            for (i = 0; i <= sceneFontName.Count - 1; i++)
            {
                if (font == sceneFontName[i])
                {
                    return sceneFont[i];
                }
            }
            // Same caching scheme as LoadTexture, using the font lists.
            SpriteFont newFont = sceneContent.Load<SpriteFont>(font);
            sceneFontName.Add(font);
            sceneFont.Add(newFont);
            return newFont;
        }
	}
    /// <summary>
    /// Orders scenes ascending by their PlacementOfScene enum value.
    /// </summary>
    public class SceneSorting : IComparer<Scene> {
		public int Compare(Scene a, Scene b) {
			if (a.PlacementOfScene>b.PlacementOfScene) {
				return 1;
			} else if (a.PlacementOfScene<b.PlacementOfScene) {
				return -1;
			} else {return 0;}
		}
	}
}
