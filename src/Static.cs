/*
 * Overlays flickering scan-line static by rewriting a 255 by 255 texture's alpha values on a
 * timer.
 */
using UnityEngine;

public class Static : MonoBehaviour {
public int lineFrequency = 5;
public float updateFrequency = 5.0f;
Texture2D tex;
Color32[] pixels;
Material mat;
 
 void  Start (){
	mat = renderer.material;		
	tex = new Texture2D(255,255);	
	Color32 col = new Color32(0,0,0,0);
	pixels = tex.GetPixels32();		
	for(int y=0; y<pixels.Length; y++) pixels[y] = col;
	tex.SetPixels32(pixels);
	tex.Apply();
	mat.mainTexture = tex;		
	// Repeats every 1/updateFrequency seconds, which is 0.2 s at the default 5.
	InvokeRepeating("UpdateStatic",0,(1/updateFrequency));
}
 
public void  UpdateStatic (){
	// Rows whose index is a multiple of lineFrequency get alpha from about 85 to 101, the other
	// rows 0 to 24; with 255 pixels per row, pixel 1275 starts row 5.
	for(var i=0; i<pixels.Length; i++)
	if((i/tex.width)%lineFrequency == 0) pixels[i].a = (byte)Random.Range(85f,101f);
	else pixels[i].a = (byte)Random.Range(0,25);		
	tex.SetPixels32(pixels);
	tex.Apply();
	mat.mainTexture = tex;
}
}
