/*
 * Scrolls two normal-map texture offsets on this renderer's material every frame, from the time
 * play() is called until stop() is called. Each offset advances by its scroll speed times the
 * frame time and is then wrapped back toward zero.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour {
	
	public Vector2 scrollSpeed1;
	public Vector2 scrollSpeed2;
	public Vector2 displacementSpeed;
	public bool deepWater = false;
	public bool displacement = false;
	public float deepColorIntensity = 0.5f; 
	
	Material material;
	
	Vector2 offset1;
	Vector2 offset2;
	
	private bool isPlay = false;
	
	public void Start()
	{
		material = GetComponent<Renderer>().material;
		material.shader.maximumLOD = 300;
	}
	
	public void play()
	{
		isPlay = true;
	}
	
	public void stop()
	{
		isPlay = false;
	}
	
	public void Update()
	{
		if(!isPlay)
			return;
		
		offset1 += Time.deltaTime * scrollSpeed1;
		offset2 += Time.deltaTime * scrollSpeed2;
		
		// A component past ±1 moves one whole unit toward zero, so 1.02 becomes 0.02 and −1.3
		// becomes −0.3, which keeps the values small however long it plays.
		if (Mathf.Abs(offset1.x) > 1) offset1.x += (offset1.x > 0) ? -1 : 1;
		if (Mathf.Abs(offset1.y) > 1) offset1.y += (offset1.y > 0) ? -1 : 1;
		if (Mathf.Abs(offset2.x) > 1) offset2.x += (offset2.x > 0) ? -1 : 1;
		if (Mathf.Abs(offset2.y) > 1) offset2.y += (offset2.y > 0) ? -1 : 1;
		
		material.SetTextureOffset ("_BumpMap1", offset1);
		material.SetTextureOffset ("_BumpMap2", offset2);
		
	}
}
