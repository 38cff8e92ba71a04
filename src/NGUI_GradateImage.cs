/*
 * Applies a box blur to the sprite's texture on Start and puts the blurred copy back on the
 * sprite. Every pixel is first copied unchanged, then each pixel at least degree away from every
 * edge is replaced by the mean of its (2*degree+1) square of the original pixels, so a border
 * degree pixels wide stays sharp.
 */
using UnityEngine;

public class NGUI_GradateImage : MonoBehaviour {

	UISprite uiTex;
	
	Texture2D img;

	Texture2D copyTex;
	
	public int degree = 5;
	
	float sumr,sumg,sumb,suma;
	
	void Start () {
	  Gradient();
	}
	
	public void Gradient(){
		uiTex = gameObject.GetComponent<UISprite>();
		img=(Texture2D)uiTex.mainTexture;
		
		copyTex =new Texture2D(img.width,img.height);
		
		int width =copyTex.width;
		int height =copyTex.height;
		Debug.Log("width ="+width);
		Debug.Log("height ="+height);
		for(int i=0; i<width; i++){
			for(int j=0; j<height; j++){
				// The source texture must be readable for GetPixel to work.
				Color32 color =img.GetPixel(i,j);
				copyTex.SetPixel(i,j,color);
			}
		}
		for(int i=degree; i<width-degree; i++){
			for(int j=degree; j<height-degree; j++){
					sumr = sumg = sumb = suma = 0;
					for (int k = -degree; k <= degree; k++) {
						for (int l = -degree; l <= degree; l++) {

						
							// Samples come from the original image, not copyTex, so already
							// blurred pixels do not feed later averages.
							sumr += img.GetPixel (i + k, j + l).r;
							sumg += img.GetPixel (i + k, j + l).g;
							sumb += img.GetPixel (i + k, j + l).b;
							suma += img.GetPixel (i + k, j + l).a;
						}
					}
					// With degree 5 this is 11 * 11 = 121 samples per pixel.
					int number = (degree * 2 + 1) * (degree * 2 + 1);
					Color sumast = new Color (sumr / number, sumg / number, sumb / number, suma / number);
					copyTex.SetPixel (i, j, sumast);
			}
		}
		
		copyTex.Apply();
		uiTex.mainTexture=copyTex;

	}
}
