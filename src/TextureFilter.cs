/*
 * Blurs only the alpha channel of a texture with a Gaussian and returns a new white texture
 * carrying the blurred alpha. It blurs down the columns into a temporary buffer, then along the
 * rows, which gives the same result as a full 2D kernel.
 */
using System.Linq;
using UnityEngine;

public class TextureFilter:MonoBehaviour{
	
	// instance
    private static TextureFilter myInstance;
    public static TextureFilter Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(TextureFilter)) as TextureFilter;
            }
            return myInstance;
        }
    }
	
	
    //ガウスフィルター処理
	public Texture2D Change_Gaussian(Texture2D Tex,float sig){
		//なめらかさを変更
		
        int width  = Tex.width;
        int height = Tex.height;
 
        // Radius is ceil(3 * sig); sig 1 gives size 7 and half 3.
        int size = (int)(Mathf.Ceil(3.0f * sig) * 2.0f + 1.0f);
        int half = (size - 1) / 2;
 
        float[] kernel = new float[size];
        // From here sig holds 2 sigma squared, so kernel[i] is exp(-d^2 / (2 sigma^2)) / sqrt(2 pi
        // sigma^2).
        sig = 2.0f * sig * sig;
        float root = Mathf.Sqrt(sig * Mathf.PI);
        for (int i = 0; i < size; i++) {
            int diffSq = (i - half) * (i - half);
            kernel[i] = Mathf.Exp(-diffSq / sig) / root;
        }
      
        // Pixels come row by row, so pixel (x, y) is at index x + y * width.
        var alphaArray = Tex.GetPixels(0).Select(x => x.a).ToArray();

        float[] tmp = new float[alphaArray.Length];
        Color[] newColor = new Color[alphaArray.Length];
 
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
				
                float alpha = 0;
 
                for (int i = 0; i < size; i++) {
                    int yDiff = (y + i - half);
 
                    // Samples past the edge are skipped without renormalizing, so alpha falls off
                    // near the borders.
                    if (yDiff < 0 || yDiff >= height) {
                        continue;
                    }
                    alpha += kernel[i] * alphaArray[x + yDiff * width];
                }
                tmp[x + y * width] = alpha;
            }
        }
 
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                float alpha = 0;
 
                for (int i = 0; i < size; i++) {
                    int xDiff = (x + i - half);
                    if (xDiff < 0 || xDiff >= width) {
                        continue;
                    }
                    alpha += kernel[i] * tmp[xDiff + y * width];
                }
                // Color is forced to white; only the blurred alpha carries over from the input.
                newColor[x + y * width] = new Color(1,1,1, alpha);
            }
        }
		
        Texture2D retTex = new Texture2D(width, height);
        retTex.SetPixels(newColor);
        retTex.Apply();
     
		return retTex;
	}



}//end class TextureFilter
