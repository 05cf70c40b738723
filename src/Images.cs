/*
 * Serializable bundle of Texture2D assets plus one GUISkin, grouped into menu, console log, bottom
 * bar and list-entry sets. It has no behaviour of its own, so the code that draws the UI reads
 * these fields directly once they are assigned, for example in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Images
{
		//menu register
		public Texture2D clearImage; 
		public Texture2D collapseImage;
		public Texture2D clearOnNewSceneImage;
		public Texture2D showTimeImage;
		public Texture2D showSceneImage;
		public Texture2D userImage;
		public Texture2D showMemoryImage;
		public Texture2D softwareImage;
		public Texture2D dateImage;
		public Texture2D showFpsImage;
		public Texture2D showGraphImage;
		public Texture2D graphImage;
		public Texture2D infoImage;
		public Texture2D searchImage;
		public Texture2D closeImage;
		public Texture2D buildFromImage;
		public Texture2D systemInfoImage;
		public Texture2D graphicsInfoImage;
		public Texture2D backImage;
		public Texture2D cameraImage;
		//console log
		public Texture2D logImage;
		public Texture2D warningImage;
		public Texture2D errorImage;
		//bottom bar
		public Texture2D barImage;
		public Texture2D button_activeImage;
		//list entry backdrop
		public Texture2D even_logImage;
		public Texture2D odd_logImage;
		//list entry when selected
		public Texture2D selectedImage;

		/// <summary>
		/// Only non-texture member: a GUISkin supplies whole styles rather than a single image.
		/// </summary>
		public GUISkin reporterScrollerSkin;
}
