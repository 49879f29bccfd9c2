using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


namespace Lanbevex.VaStd
{
	/// <summary>
	/// Class Counter
	/// </summary>
    
	internal class clsPipelineCounter
	{
		/// <summary>
		/// Static wrappers over the Win32 process heap. Blocks from Alloc or ReAlloc go back
		/// through Free.
		/// </summary>
		public class Memory
		{
			const int HEAP_ZERO_MEMORY = 0x00000008;

			static int ph = Memory.GetProcessHeap();	// default heap
        
			[DllImport("kernel32")]
			static extern int GetProcessHeap();
		
			[DllImport("kernel32")]
			unsafe static extern void* HeapAlloc (int hHeap, int flags, int size);
		
			[DllImport("kernel32")]
			unsafe static extern bool HeapFree (int hHeap, int flags, void* block);
		
			[DllImport("kernel32")]
			unsafe static extern void* HeapReAlloc (int hHeap, int flags, void* block, int size);
		
			[DllImport("kernel32")]
			unsafe static extern int HeapSize (int hHeap, int flags, void* block);

			Memory()
			{
			}

			public unsafe static void *Alloc (int size)
			{
				void* res = Memory.HeapAlloc(ph, HEAP_ZERO_MEMORY, size);
				if ((int)res == 0)
					throw new OutOfMemoryException();
				return res;
			}
		
			public unsafe static void Copy (void *src, void *dst, int count)
			{
				byte* pSrc = (byte*) src;
				byte* pDst = (byte*) dst;
				// Handles overlapping ranges: it copies forward when the source lies above the
				// destination and backward otherwise. Equal pointers copy nothing.
				if (pSrc > pDst)
				{
					while (count-- > 0)
						*pDst++ = *pSrc++;
				}
				else if (pSrc < pDst)
				{
					pSrc += count;
					pDst += count;
					while (count-- > 0)
						*--pDst = *--pSrc;
				}
			}

			/// <summary>
			/// Writes val into hor bytes of each of ver rows, then skips offset bytes. With hor
			/// equal to stride and offset 0, it fills the whole buffer.
			/// </summary>
			public unsafe static void Set(byte* block, int val, int hor, int ver, int offset)
			{
				{
					for(int j = 0; j < ver; j++)
					{
						for(int i = 0; i < hor; i++)
						{
							*block++ = (byte)val;
						}
						block += offset;
					}
				}
			}

			public unsafe static void Free (void *block)
			{
				if (!Memory.HeapFree(ph, 0, block))
					throw new InvalidOperationException();
			}
		
			public unsafe static void* ReAlloc (void* block, int size)
			{
				// HEAP_ZERO_MEMORY also zeroes the bytes added when a block grows.
				void *res = Memory.HeapReAlloc(ph, HEAP_ZERO_MEMORY, block, size);
				if ((int)res == 0)
					throw new OutOfMemoryException();
				return res;
			}
		
			public unsafe static int SizeOf (void* block)
			{
				int res = Memory.HeapSize(ph, 0, block);
				// HeapSize reports failure as (SIZE_T)-1, which reads as -1 here.
				if (res == -1)
					throw new InvalidOperationException();
				return res;
			}
		}

		private static AdvancedStepEventHandler advancedStep;
		private static AdvancedCompletedEventHandler advancedCompleted;
		
		public const uint MAX_RAY = 30;						//MAX_RAY = raggio massimo che può assumere la cerchia
		public const uint MIN_RAY = 5;						//MIN_RAY = raggio minimo che può assumere la cerchia
		public const uint STEP = 1;							//STEP = incremento del raggio della circonferenza
	
		public const uint RESTART = 100000;					//RESTART = segnala il reset del raggio
        
		public const byte BLACK = 0;						//BLACK = nero
		public const byte WHITE = 255;						//WHITE = bianco
    
		public const byte HOR_BLOCKS = 3;					//HOR_BLOCK = numero di sezioni orizzontali
		public const byte VER_BLOCKS = 3;					//VER_BLOCK = numero di sezioni verticali

		public const float ThrBlackHole = 0.85f;			//ThrBlackHole = percentuale di ricerca buco nero
		public const float ThrCirconference = 0.75f;		//ThrCirconference = percentuale di ricerca circonferenza
		public const float ThrCirconferenceLite = 0.7f;	    //ThrCirconferenceLite = percentuale di ricerca circonferenza con grigi
		public const float ThrDensityBlackHole = 0.7f;		//ThrDensityBlackHole = percentuale di ricerca della densità all'interno dell'ellisse
		public const float ThrClippedBlackHoleIn = 0.7f;	//ThrClippedBlackHoleIn= percentuale di ricerca dell'ellisse all'interno
		public const float ThrClippedBlackHoleOut = 0.9f;	//ThrClippedBlackHoleOut = percentuale di ricerca dell'ellisse all'esterno

		public static bool forceExit = false;
		public static uint white_border_ray = 0;

		public static event AdvancedStepEventHandler AdvancedStep
		{
			// Synchronized on a static accessor locks on the type, so concurrent subscribers
			// cannot lose each other's handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				advancedStep += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				advancedStep -= value;
			}
		}
		public static event AdvancedCompletedEventHandler AdvancedCompleted
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				advancedCompleted += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				advancedCompleted -= value;
			}
		}

		public delegate void AdvancedStepEventHandler(object sender, AdvancedStepEventArgs e);
		public delegate void AdvancedCompletedEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// ObjCounter = Funzione che conta il numero dei tubi all'interno dell'immagine.
		/// b0 = immagine di input
		/// Return Value = numero dei tubi all'interno dell'immagine
		/// </summary>

		public unsafe static uint ObjCounter(Bitmap b0)
		{
			// Cleared at the start so a cancel left over from an earlier run does not end this one
			// at once.
			forceExit = false;
			//clonazioni dell'immagine iniziale
			Bitmap b = (Bitmap)b0.Clone();
			Bitmap b1 = (Bitmap)b0.Clone();
			Bitmap b2 = (Bitmap)b0.Clone();
			Bitmap b3 = (Bitmap)b0.Clone();
            
			//le immagini vengono prese in lettura e scrittura a 24 bit su 3 canali BGR
			BitmapData bmData = b0.LockBits(new Rectangle(0, 0, b0.Width, b0.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			BitmapData bm0    =    b.LockBits(new Rectangle(0, 0, b0.Width, b0.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			BitmapData bm1    =   b1.LockBits(new Rectangle(0, 0, b0.Width, b0.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			BitmapData bm2    =   b2.LockBits(new Rectangle(0, 0, b0.Width, b0.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			// All five locks use the same rectangle and the 24bpp format, so the stride, width and
			// height of bmData describe every buffer. The helpers are given bmData only for these
			// values.
			BitmapData bmN    =   b3.LockBits(new Rectangle(0, 0, b0.Width, b0.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            //qui vengono prelevati i dati delle immagini per verificarne la posizione all'interno della memoria
			int  stride        = bmData.Stride;			// Stride = numero di byte presenti per riga dell'immagine bitmap
			int  height        = bmData.Height;			// height = altezza del bitamp
			int  width		   = bmData.Width;			// width = larghezza dell'immagine bitmap
			int	 offset 	   = stride - width * 3;  	// offset = bordo di riga
			uint max_ray;								// max_ray = numero dei tubi contati
            byte* lum = (byte*)bmData.Scan0;			// lum = puntatore all'immagine di input
			byte* lum1 = (byte*)bm0.Scan0;				// lum1 = primo canale di disegno dei tubi
			byte* lum2 = (byte*)bm1.Scan0;				// lum2 = secondo canale di disegno per filtro tubi
			byte* lum3 = (byte*)bm2.Scan0;				// lum3 = canale binarizzato per la ricerca dei tubi
			byte* lumN = (byte*)bmN.Scan0;				// lumN = canale per puntamenti di densita
            
			//pasaggio a scala di grigi dell'immagine
			GrayConverter(bmN);
            
			//generazione del threshold adattativo
			Adaptative(bm2, lum);

			//i canali di disegno vengono riempiti di bianco, bordo di riga compreso, che i filtri leggono
			Memory.Set(lum1, WHITE, stride, height, 0);
			Memory.Set(lum2, WHITE, stride, height, 0);

			byte *lumS = lum1;
			byte *lumN1 = lum2;
			byte *lumN2 = lum3;
            
			//ricerca del raggio della circonferenza esterna
			white_border_ray = FindPipelineRay(bmData, lumN2, lumS, lumN1, lumN);
						
			//Raggrupamento dei tubi
			FindPipelineGroup(bmData, lumS, lumN1);

			//conto dei tubi
			max_ray = CountPipelineGroup(bmData, lum, lumN1, white_border_ray);
        
			//si sbloccano i paramentri di runtime
			b0.UnlockBits(bmData);
			b.UnlockBits(bm0);
			b1.UnlockBits(bm1);
			b2.UnlockBits(bm2);
			b3.UnlockBits(bmN);
			b.Dispose();
			b1.Dispose();
			b2.Dispose();
			b3.Dispose();

			// max_ray holds the pipe count, not a radius. By this point b0 carries a white disc
			// over each counted pipe.
			return max_ray;
		}

		/// <summary>
		/// Converts in place with the 0.299/0.587/0.114 weights and stores the result in all three
		/// bytes, so later code can read any byte of a pixel as its gray level. The weights sum to
		/// 1, so the result fits in a byte.
		/// </summary>
		public unsafe static void GrayConverter(BitmapData bmData)
		{
			// stride = numero di byte dell'immagine
			int stride = bmData.Stride;
			int width = bmData.Width;
			int height = bmData.Height;
			IntPtr Scan0 = bmData.Scan0;
			int hor, ver;
			int padding = stride - 3 * width;
			byte b, r, g;
            
			 //lum = puntatore di scorrimento dell'mmagine
            byte* lum = (byte*)(void*)Scan0;
			for (ver = 0; ver < height; ++ver)
			{
				for (hor = 0; hor < width; ++hor)
				{
					b = *lum;
					g = *(lum + 1);
					r = *(lum + 2);

					*lum = *(lum + 1) = *(lum + 2) = (byte)(.299 * r + .587 * g + .114 * b);
					lum += 3;
				}
				lum += padding;
			}
		}

		//threshold globale con valore medio
		public unsafe static void Adaptative_NO(BitmapData bmData, byte *lum_orig)
		{
			// stride = numero di byte dell'immagine
			int stride = bmData.Stride;
			int width = bmData.Width;
			int height = bmData.Height;
			IntPtr Scan0 = bmData.Scan0;

			float thr_up, thr_down;
			uint som_up, media_pixel;
			int hor, ver_div_2;
			som_up = 0;
			// media_pixel is the pixel count of one half. Each half is thresholded at 90% of its
			// own integer mean.
			media_pixel = ((uint)(width * height)) / 2;
            
			//puntatore all'immagine in scala di grigi
			byte *lum = (byte *)(void *)Scan0;

			//conversione dell'immagine in grigi (converte l'inmagine bitmap inserita passsata dal ref)
			GrayConverter(bmData);

			//calcolo della luminosità media sulla metà superiore
			for(ver_div_2 = 0;ver_div_2< (int)(height/2); ver_div_2++)
				for(hor = 0;hor< (int)width;hor++)
				{
					som_up = som_up + (*(lum + 3*hor + ver_div_2*stride));
				}

			thr_up = (int)(som_up/media_pixel*0.90);
            
			//calcolo della luminosità media su inferiore
			som_up = 0;
			for(ver_div_2 = (int)height/2;ver_div_2< (int)height;ver_div_2++)
				for(hor = 0;hor< (int)width;hor++)
				{
					som_up = som_up + (*(lum + 3*hor + ver_div_2*stride));
				}
			thr_down = (int)(som_up/media_pixel*0.90);

			//thershold dell'immagine, per parte superiore con coeff thr_up e parte inferiore con coeff thr_down
			for(ver_div_2 = 0;ver_div_2< (int)height/2;ver_div_2++)
				for(hor = 0;hor< (int)width;hor++)
				{
					if ( (*(lum + 3*hor + ver_div_2*stride) )<= thr_up)
					{
						*(lum + 3*hor + ver_div_2*stride) = BLACK;
						*(lum + 3*hor + ver_div_2*stride + 1) = BLACK;
						*(lum + 3*hor + ver_div_2*stride + 2) = BLACK;
					}
					else
					{
						*(lum + 3*hor + ver_div_2*stride) = WHITE;
						*(lum + 3*hor + ver_div_2*stride + 1) = WHITE;
						*(lum + 3*hor + ver_div_2*stride + 2) = WHITE;
					}
				}
			for(ver_div_2 = (int)height/2;ver_div_2< (int)height;ver_div_2++)
				for(hor = 0;hor< (int)width;hor++)
				{
					if ( (*(lum + 3*hor + ver_div_2*stride) )<= thr_down)
					{
						*(lum + 3*hor + ver_div_2*stride) = BLACK;
						*(lum + 3*hor + ver_div_2*stride + 1) = BLACK;
						*(lum + 3*hor + ver_div_2*stride + 2) = BLACK;
					}
					else
					{
						*(lum + 3*hor + ver_div_2*stride) = WHITE;
						*(lum + 3*hor + ver_div_2*stride + 1) = WHITE;
						*(lum + 3*hor + ver_div_2*stride + 2) = WHITE;
					}
				}
		}
    
		public unsafe static void Adaptative(BitmapData bmData, byte *lum_orig)
		{
			// stride = numero di byte dell'immagine
			int stride = bmData.Stride;
			int width = bmData.Width;
			int height = bmData.Height;
			IntPtr Scan0 = bmData.Scan0;
			
			//lum = puntatore all'immagine in scala di grigi
			byte *lum = (byte *)(void *)Scan0;

			int lum_ou, med_hor, med_ver,area_rim_w, area_rim_h, w_hole,h_hole;
			int w_offset,h_offset,w_tmp,h_tmp;
			// The table holds 9 blocks of 3 ints each. [0] first sums the block's gray values and
			// then holds its threshold, [1] is the block width and [2] the block height in pixels.
			// HEAP_ZERO_MEMORY makes every sum start at 0, which the summing loop below depends
			// on.
			int* thr = (int*)Memory.Alloc(9 * 3 * sizeof(int));

			lum_ou = 0;
			med_hor = 0;
			med_ver = 0;
			GrayConverter(bmData);
            
			med_hor = width / HOR_BLOCKS;
			med_ver = height / VER_BLOCKS;

			// si calcola l'area rimanente al riparo da ul bordo
			// non consideriamo (resto) pixel da contare per ciascuna riga
			area_rim_w = width - med_hor * 3;
			area_rim_h = height - med_ver * 3;

			// resto di pixel da ripristinare per ciascun blocco
			w_hole = area_rim_w/2 + area_rim_w%2;
			// Leftover columns go to the outer blocks, and the first block takes the odd one.
			// Width 101 gives med_hor 33 and a remainder of 2, so the widths are 34, 33 and 34.
			// Width 100 gives 34, 33 and 33. Rows are split the same way, with h_hole going to the
			// top row.
			w_offset = (area_rim_w/2);
			h_hole = area_rim_h/2 + area_rim_h%2;
			h_offset = (area_rim_h/2);

			//viene costruito un array contenente le misure dei blocchi
			int *p_tmp = thr;
			//primo blocco superiore
			*(p_tmp+1) = (med_hor + w_hole);
			*(p_tmp+2) = (med_ver + h_hole);
			p_tmp = p_tmp + 3;

			//secondo blocco superiore
			for(w_tmp = 1;w_tmp<HOR_BLOCKS-1;w_tmp++)
			{
				*(p_tmp+1) = (med_hor);
				*(p_tmp+2) = (med_ver + h_hole);
				p_tmp = p_tmp + 3;
			}

			//terzo blocco superiore
			*(p_tmp+1) = (med_hor + w_offset);
			*(p_tmp+2) = (med_ver + h_hole);


			//primo blocco inferiore
			p_tmp = thr + 18;
			*(p_tmp+1) = (med_hor + w_hole);
			*(p_tmp+2) = (med_ver + h_offset);
			p_tmp = p_tmp + 3;

			//secondo blocco inferiore
			for(w_tmp = 1;w_tmp<HOR_BLOCKS-1;w_tmp++)
			{
				*(p_tmp+1) = (med_hor);
				*(p_tmp+2) = (med_ver + h_offset);
				p_tmp = p_tmp + 3;
			}

			//terzo blocco inferiore
			*(p_tmp+1) = (med_hor + w_offset);
			*(p_tmp+2) = (med_ver + h_offset);

			//blocchi della riga centrale
			p_tmp = thr + 9;
			for(w_tmp = 1;w_tmp<VER_BLOCKS-1;w_tmp++)
			{
				*(p_tmp+1) = (med_hor + w_hole);
				*(p_tmp+2) = (med_ver);
				p_tmp = p_tmp + 3;
				// The inner loop reuses w_tmp. With 3x3 blocks it leaves w_tmp at 2, so the outer
				// loop runs once and fills entries 3 to 5, starting at thr + 9.
				for(w_tmp = 1;w_tmp<HOR_BLOCKS-1;w_tmp++)
				{
					*(p_tmp+1) = (med_hor);
					*(p_tmp+2) = (med_ver);
					p_tmp = p_tmp + 3;
				}
				*(p_tmp+1) = (med_hor + w_offset);
				*(p_tmp+2) = (med_ver);
				p_tmp = p_tmp + 3;
			}

			int* thres = thr;
			
			//lum10 = puntatore di inizio della riga di blocchi successiva
            byte *lum10 = lum;
            
			int k, n, h;
			int offset = 0;

			byte *lum9 = lum;

			//se ne creano 9 in totale, per ciascun blocco si calcola la lum media moltiplicata per un coeff 0.9
			for (k = 0; k < HOR_BLOCKS; ++k)
			{
				//si va a posizionare per ciascun blocco, per poi incontrare tutti quelli in riga e ripartire per il primo della riga successiva
				lum10 = lum10 + ((*(thres+2)) * stride);
					for (n = 0; n < VER_BLOCKS; ++n)
					{
						for (h = 0; h < *(thres+2); ++h)
						{
							for (w_tmp = 0; w_tmp < *(thres+1); ++w_tmp)
							{
								*(thres) = *(thres) + *(lum9 + 3*w_tmp + h*stride);
							}
						}
						//coeff di correzione
						*(thres) = (int)((*thres)/((*(thres+1))*(*(thres+2)))*0.9);
						lum9 = lum9 + 3 * (*(thres+1));
						thres = thres + 3;
					}
					lum9 = lum10;
			}

			//una volta ricavato il threshold ottimale per ciascun blocco, li si applica a ciascun punto di quel blocco
			thres = thr;

			//affiancati da offset che corregge il bordo di riga
			offset = 0;
			int row_h = 0;
            byte *lum12 = lum;
			for (k = 0; k < HOR_BLOCKS; ++k)
			{
				for (n = 0; n < VER_BLOCKS; ++n)
				{
					for (h = 0; h < *(thres+2); ++h)
					{
						for (w_tmp = 0; w_tmp < *(thres+1); ++w_tmp)
						{
							if ((*(lum12 + 3*w_tmp + h*stride)) <= *thres)
							{
								*(lum12 + 3*w_tmp + h*stride) = BLACK;
								*(lum12 + 3*w_tmp + h*stride + 1) = BLACK;
								*(lum12 + 3*w_tmp + h*stride + 2) = BLACK;
							}
							else
							{
								*(lum12 + 3*w_tmp + h*stride) = WHITE;
								*(lum12 + 3*w_tmp + h*stride + 1) = WHITE;
								*(lum12 + 3*w_tmp + h*stride + 2) = WHITE;
							}
						}
					}
					lum12 += 3*(*(thres+1));
					row_h = (*(thres+2));
					thres = thres + 3;
				}
				offset = offset + row_h;
			//lum12 puntatore di riga corretto dell'offset	
			lum12 = (byte *)(lum + offset * stride);
			}
			Memory.Free(thr);
		}

		/// <summary>
		/// Raster scan of the binarized image. aus2 is the column, aus3 is the row, and aus1 is set
		/// once a RESTART has been taken. Each accepted pipe is drawn black into lum1 and marked by
		/// a 0 byte at its centre in lum2, and the scan then jumps 2*ray pixels to the right.
		/// Returns the mean radius, or 0 when cancelled through forceExit.
		/// </summary>
		public unsafe static uint FindPipelineRay(BitmapData bm0, byte *lum, byte *lum1, byte *lum2, byte *lumN)
		{
			int stride = bm0.Stride;			// stride = numero di byte dell'immagine
			uint height = (uint)bm0.Height;
			uint width = (uint)bm0.Width;

			uint ray;
			uint sum_ray = 0;
			uint avg_ray = 0;
			uint ins = 0;
			byte *lumOld = lum;
			byte *lum1Old = lum1;
			byte *lum2Old = lum2;
			byte *lumNOld = lumN;
			uint aus1 = 0;
			uint aus2 = 0;
			uint aus3 = 0;
			
			bool ccc = true;
			while (ccc)
			{
				
				ray = TryValuePipelineRay(bm0, lum, lum1, lumN, MAX_RAY, avg_ray, aus2, aus3, aus1);    
			
				//se viene ritornato 0, il sistema continua lo scorrimento
				if (ray > 0)
				{
					//se viene catturato il bordo, ci si sposta sulla riga successiva e si ricomincia
					if (ray == RESTART && aus1 == 0)
					{
						aus1 = 1;
						ray = aus3 = aus2 = 0;
					}
					else
					{			
						DrawFoundPipe(bm0, lum1, ray, BLACK);
						(*lum2) = 0;
						ins++;
						sum_ray = sum_ray + ray;
						// The mean is set only after three pipes, so the first three are found by
						// the black-hole test and later ones are checked against avg_ray. Radii
						// 10, 11 and 12 give 11 by integer division.
						if (ins >= 3)
						{
							avg_ray = sum_ray / ins;
						}
						
						aus2 = aus2 + 2 * ray;
						lum = lum + 3 * 2 * ray;
						lum1 = lum1 + 3 * 2 * ray;
						lum2 = lum2 + 3 * 2 * ray;
						lumN = lumN + 3 * 2 * ray;
					}
				}
				else
				{
					aus2 = aus2 + 1;
					lum = lum + 3;
					lum1 = lum1 + 3;
					lum2 = lum2 + 3;
					lumN = lumN + 3;
				}
			 
				if ((aus2 >= width))
				{
					aus3 = aus3 + 1;
					if (aus3 >= height)
					{
						OnAdvancedCompleted();
						return avg_ray;
					}
				
					lum = lumOld + (stride * aus3);
					lum1 = lum1Old + (stride * aus3);
					lum2 = lum2Old + (stride * aus3);
					lumN = lumNOld + (stride * aus3);
					aus2 = 0;
					// Progress is an integer percentage of rows done, so row 50 of 200 reports 25.
					// forceExit is checked only here, once per row.
					OnAdvancedStep((100 * aus3) / height);
					if(forceExit)
					{
						OnAdvancedCompleted();
						return 0;
					}
				}

			}
			return avg_ray;
		}

		/// <summary>
		/// Decides whether a pipe centre sits at lum and returns its radius, 0 or RESTART. Pixels
		/// that are white in the binarized image, or already covered by a pipe drawn in lum1, are
		/// skipped. With no reference radius yet, a hole wider than MIN_RAY must be ringed by white
		/// within one pixel of its edge. With a reference radius, the white ring must lie within
		/// one pixel of it and one of the two clipped checks must pass.
		/// </summary>
		public unsafe static uint TryValuePipelineRay(BitmapData bm0, byte *lum, byte *lum1, byte *lumN, uint limit, uint white_border_ray, uint u, uint v, uint flg)
		{
			int stride = bm0.Stride;			// stride = numero di byte dell'immagine
			uint height = (uint)bm0.Height;
			uint width = (uint)bm0.Width;

			uint Fron_ray = 0;
			uint low_ray;
			uint high_ray;
			uint ray;

			if (((*(lum)) == WHITE) || (((*(lum1)) == BLACK)))
			{
				return 0;                                 
			}

			//se il raggio del bordo bianco non è stato trovato, si compiono le seguenti operaz
			if (white_border_ray == 0)
			{
				//se il buco nero non è stato trovato, allora si è nel bordo, si restituisce 0
				Fron_ray = FindBlackHole(bm0, lum, ThrBlackHole, u, v);
				if (Fron_ray > MIN_RAY)
				{
					low_ray  = Fron_ray - 1;
					high_ray = Fron_ray + 1;
					ray = FindCirconference(bm0, lum, low_ray, high_ray, ThrCirconference, u, v);
					{
						if (ray != 0)
							{
								//Caso Buco Nero verificato
								return ray;
							}
						else
						{
							return 0;
						}
					}
				}
			}
			else
			{
				// RESTART is far above MAX_RAY, so it cannot be mistaken for a radius.
				if ((v > white_border_ray) && (flg == 0))
				{
					return RESTART;
				}
				else
				{
					low_ray = white_border_ray - 1;
					high_ray = white_border_ray + 1;
					
					//si verifica se esiste il raggio relativo al bordo bianco
					ray = FindCirconference(bm0, lum, low_ray, high_ray, ThrCirconference, u, v);
					if (ray != 0)
					{
						//si verifica se esiste il raggio di riferimento del bordo nero
						if (FindClippedBlackHole(bm0, lum, 0.7f, 0.7f, ThrClippedBlackHoleOut, white_border_ray, u, v) > 0)
							return ray;
						if (FindClippedBlackHoleTwo(bm0, lum, lumN, u, v, ray) > 0)
							return ray;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// On the gray image, takes the mean gray of ring z in each quadrant. It then requires at
		/// least 95% of the pixels on the ring at 0.9*z to be darker than their own quadrant's
		/// mean, and returns 0 if they are not. Returns 1 when the ring does not fit in the image,
		/// or when z*0.9 truncates to 0.
		/// </summary>
		public unsafe static uint FindClippedBlackHoleTwo(BitmapData bm0, byte *lum, byte *lumN, uint u, uint v, uint z)
		{
			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap

			if ((u > z )&& (u+z) < width && v > z && ((v+z) < height))
			{
				uint pos,pos2,sum=0;
				uint i,j;
				uint ray_int, ins;
				uint sla=0,sra=0,sdu=0,sau=0;
				for(i = 1; i <= z; i++)
				{
					for(j = 1; j <= z; j++)
					{
						if ((uint)Math.Sqrt(i*i + j*j) == z)
						{
							sum = sum + 1;
							pos = (uint)(j*stride + 3*i);
							sdu = sdu + (*(lumN + pos));
						}
					}
				}
				// For any z of 1 or more the point (z, 1) lies on the ring, so sum is never 0
				// here.
				sdu = sdu/sum;
				
				sum = 0;
				for(i = 1; i <= z; i++)
				{
					for(j = 1; j <= z; j++)
					{
						if ((uint)Math.Sqrt(i*i + j*j) == z)
						{
							sum = sum + 1;
							pos = (uint)(j*stride + 3*i);
							sau = sau + (*(lumN - pos));
						}
					}
				}
				sau = sau/sum;
				
				sum = 0;
				for(i = 1; i <= z; i++)
				{
					for(j = 1; j <= z; j++)
					{
						if ((uint)Math.Sqrt(i*i + j*j) == z)
						{
							sum = sum + 1;
							pos = (uint)(j*stride - 3*i);
							sla = sla + (*(lumN + pos));
						}
					}
				}
				sla = sla/sum;
				
				sum = 0;
				for(i = 1; i <= z; i++)
				{
					for(j = 1; j <= z; j++)
					{
						if ((uint)Math.Sqrt(i*i + j*j) == z)
						{
							sum = sum + 1;
							pos = (uint)(j*stride - 3*i);
							sra = sra + (*(lumN - pos));
						}
					}
				}
				sra = sra/sum;
				
				ray_int=(uint)(z*0.9);
				ins=0;
				sum=0;
				for(i = 1; i <= ray_int; i++)
				{
					for(j = 1; j <= ray_int; j++)
					{
						if ((uint)Math.Sqrt(i*i + j*j) == ray_int)
						{
							sum = sum + 4;
							pos = (uint)(j*stride + 3*i);
							pos2 = (uint)(j*stride - 3*i);
							// Each sample is compared with the mean of its own quadrant: up-left
							// with sau, up-right with sra, down-right with sdu and down-left with
							// sla.
							ins = ins + ((*(lumN - pos) < sau)?(uint)1:0) 
								+ ((*(lumN - pos2) < sra)?(uint)1:0) 
								+ ((*(lumN + pos) < sdu)?(uint)1:0) 
								+ ((*(lumN + pos2) < sla)?(uint)1:0);
						}
					}
				}
				uint sum_scale=(uint)(sum*0.95); 
				 if (ins < sum_scale)
					return 0;	
			}
			return 1;
		}
		
		/// <summary>
		/// Grows a ring around lum from 1 to MAX_RAY and returns the first radius whose black share
		/// drops below threshold, which is the edge of a dark hole. Returns 0 if every ring is dark
		/// enough or none fits. u and v are the column and row of lum and are used only for the
		/// bounds test.
		/// </summary>
		public unsafe static uint FindBlackHole(BitmapData bm0, byte *lum, float threshold, uint u, uint v)
		{
			int stride=bm0.Stride;			// stride = numero di byte dell'imma
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap

			uint n, i, j, pos1, pos2, sum, ac;
			uint sum_int = 0;

			for(n = 1; n <= MAX_RAY; n++)
			{
				ac=sum=0;
				// Parentesi condizione if
				if((u > n)&& ((u+n) < width) && (v > n) && ((v+n) < height))
				{
					for(i = 1; i <= n; i++)
					{
						for(j = 1; j <= n; j++)
						{
							// Ring n is every offset (i, j), both from 1 to n, whose distance
							// truncates to n, sampled in all four quadrants; the axes are skipped.
							// For n = 5 each quadrant has 9 such points, so sum is 36. With
							// ThrBlackHole the ring needs at least 30 black pixels for the search
							// to go on growing.
							if ((uint)Math.Sqrt(i*i + j*j) == n)
							{
								sum = sum + 4;
								// pos1 reaches j rows down and i pixels right, and pos2 reaches j
								// rows down and i pixels left. Subtracting them gives the two
								// upper quadrants. pos2 stays non-negative because i is below the
								// width and the stride covers 3 bytes per pixel.
								pos1 = (uint)(j*stride + 3*i);
								pos2 = (uint)(j*stride - 3*i);
								ac = ac +	((*(lum - pos1)== BLACK)?(uint)1:(uint)0) +
											((*(lum - pos2)== BLACK)?(uint)1:(uint)0) +
											((*(lum + pos1)== BLACK)?(uint)1:(uint)0) +
											((*(lum + pos2)== BLACK)?(uint)1:(uint)0);								
							}//if
						}//for

					}//for
				}
				// Fine condizione if
				 
				sum_int=(uint)((float)sum*threshold);
				 
				if (ac < sum_int)
				{
					return n;
				}
			}
			return 0;
		}

		/// <summary>
		/// Tries radii from n_max down to n_min and returns the first whose ring is at least
		/// threshold white, so the largest matching radius wins. Returns 0 if none matches or the
		/// n_max ring would leave the image.
		/// </summary>
		public unsafe static uint FindCirconference(BitmapData bm0, byte *lum, uint n_min, uint n_max, float threshold, uint u, uint v)
		{
			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap
		
			uint n, i, j, pos1, pos2, sum, ac, sum_int;
			sum=0;
			ac=0;
			if ((u > n_max)&&  ((u+n_max) < width) && (v > n_max) && ((v+n_max) < height))
			{
				//dall'esterno verso l'interno in n si cercano punitamente i bianchi della cerchia, solo nei 4 quadranti
				for(n = n_max; n >= n_min; n--)
				{
					ac = sum = 0;
					for(i = 1; i <= n; i++)
					{
						for(j = 1; j <= n; j++)
						{
							if ((uint)Math.Sqrt(i*i + j*j) == n)
							{
								sum = sum + 4;
								pos1 = (uint)(j*stride + 3*i);
								pos2 = (uint)(j*stride - 3*i);
								ac = ac + ((*(lum - pos1) == WHITE)?(uint)1:(uint)0) + ((*(lum - pos2) == WHITE)?(uint)1:(uint)0) + ((*(lum + pos1) == WHITE)?(uint)1:(uint)0) + ((*(lum + pos2) == WHITE)?(uint)1:(uint)0);
							}

						}

					}
					sum_int = (uint)((float)sum*threshold);
					if (ac >= sum_int)
					{
        
						return n;
					} 
				}
			}
			return 0;
		}

		/// <summary>
		/// Same search as FindCirconference, but a ring pixel also counts as white when its gray
		/// value in lumN is at least WHITE*thresholdlite.
		/// </summary>
		public unsafe static uint FindCirconferenceLite(BitmapData bm0, byte *lum,byte *lumN, uint n_min, uint n_max, float threshold, float thresholdlite, uint u, uint v)
		{

			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap
			
			uint n, i, j, pos1, pos2, sum, ac, sum_int;
			sum=0;
			ac=0;
			if ((u > n_max)&&  ((u+n_max) < width) && (v > n_max) && ((v+n_max) < height))
			{
				//dall'esterno verso l'interno in n si cercano punitamente i bianchi della cerchia, solo nei 4 quadranti
				for(n = n_max; n >= n_min; n--)
				{
					ac = sum = 0;
					for(i = 1; i <= n; i++)
					{
						for(j = 1; j <= n; j++)
						{
							if ((uint)Math.Sqrt(i*i + j*j) == n)
							{
								sum = sum + 4;
								pos1 = (uint)(j*stride + 3*i);
								pos2 = (uint)(j*stride - 3*i);
								ac = ac + ((*(lum - pos1) == WHITE)?(uint)1:((*(lumN - pos1) >= WHITE*thresholdlite)?(uint)1:(uint)0))
									+ ((*(lum - pos2) == WHITE)?(uint)1:((*(lumN - pos2) >= WHITE*thresholdlite)?(uint)1:(uint)0))
									+ ((*(lum + pos1) == WHITE)?(uint)1:((*(lumN + pos1) >= WHITE*thresholdlite)?(uint)1:(uint)0))
									+ ((*(lum + pos2) == WHITE)?(uint)1:((*(lumN + pos2) >= WHITE*thresholdlite)?(uint)1:(uint)0));
							}

						}

					}
					sum_int = (uint)((float)sum*threshold);
					if (ac >= sum_int)
					{
						return n;
					}
				}
			}
			return 0;
		
		}
		
		/// <summary>
		/// Checks rings from white_border_ray*thrin up to, but not including,
		/// white_border_ray*throut. Returns 0 as soon as one ring is less than thrdensity black.
		/// Returns 1 when every ring passes or when the outer ring does not fit in the image.
		/// </summary>
		public unsafe static uint FindClippedBlackHole(BitmapData bm0, byte *lum, float thrdensity, float thrin, float throut, uint white_border_ray, uint u, uint v)
		{

			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap
			
			uint n, i, j, pos1, pos2, sum, thr_sum;
			
			uint sum_int=0;
			uint sum1=0;
			sum_int=(uint)((float)white_border_ray*throut);
			sum1=(uint)((float)white_border_ray*thrin);
			
			if ((u > (sum_int ))&& ((u+(sum_int )) < width) && (v > sum_int ) && ((v+sum_int ) < height))
			{
				for(n = (uint)sum1; n < sum_int; n++)
				{
					 // sum1 held the start radius only until the loop began. From here on it
					 // counts the black pixels of the current ring.
					 sum1 = sum = 0;
					 for(i = 1; i <= n; i++)
					 {
						for(j = 1; j <= n; j++)
						{
							if ((uint)Math.Sqrt(i*i + j*j) == n)
							{
								sum = sum + 4;
								pos1 = (uint)(j*stride + 3*i);
								pos2 = (uint)(j*stride - 3*i);
								sum1 = sum1 +        ((*(lum - pos1)== BLACK)?(uint) 1:(uint)0)
									+ ((*(lum - pos2)== BLACK)?(uint) 1:(uint)0) 
									+ ((*(lum + pos1)== BLACK)?(uint) 1:(uint)0) 
									+ ((*(lum + pos2)== BLACK)?(uint) 1:(uint)0);
							}
						}
					  }
					 thr_sum=(uint)((float)sum*thrdensity);
					  if  (sum1 < thr_sum)
						return 0;	
				}
			}
			return 1;
		}
		
		/// <summary>
		/// Fills a disc of pixels whose truncated distance from the centre is at most ray, writing
		/// all three bytes of each pixel. There is no bounds check, so the centre must be at least
		/// ray pixels from every edge.
		/// </summary>
		public unsafe static void DrawFoundPipe(BitmapData bm0, byte *lum1, uint ray, byte color)
		{
			int stride = bm0.Stride;			// stride = numero di byte dell'immagine
			int rr;
			int i, j;

			//colore del centro
			(*lum1) = color;
			*(lum1 + 1) = color;
			*(lum1 + 2) = color;

			for (i = 1; i <= ray; i++)
			{
				//lato%colore
				*(lum1 - i * stride) = color;
				*(lum1 - i * stride + 1) = color;
				*(lum1 - i * stride + 2) = color;

				*(lum1 + 3 * i) = color;
				*(lum1 + 3 * i + 1) = color;
				*(lum1 + 3 * i + 2) = color;

				*(lum1 + i * stride) = color;
				*(lum1 + i * stride + 1) = color;
				*(lum1 + i * stride + 2) = color;

				*(lum1 - 3 * i) = color;
				*(lum1 - 3 * i + 1) = color;
				*(lum1 - 3 * i + 2) = color;

				for (j = (int)ray; j >= 1; j--)
				{
					rr = (int)Math.Sqrt(i * i + j * j);
					if (rr <= ray)
					{
						//linea%colore
						*(lum1 - i * stride + 3 * j)= color;
						*(lum1 - i * stride + 3 * j + 1)= color;
						*(lum1 - i * stride + 3 * j + 2)= color;

						*(lum1 - i * stride - 3 * j)= color;
						*(lum1 - i * stride - 3 * j + 1)= color;
						*(lum1 - i * stride - 3 * j + 2)= color;

						*(lum1 + i * stride + 3 * j)= color;
						*(lum1 + i * stride + 3 * j + 1)= color;
						*(lum1 + i * stride + 3 * j + 2)= color;

						*(lum1 + i * stride - 3 * j)= color;
						*(lum1 + i * stride - 3 * j + 1)= color;
						*(lum1 + i * stride - 3 * j + 2)= color;
					}
				}
			}
		}
		
		public unsafe static void FindPipelineGroup(BitmapData bm0, byte *lum1, byte *lum2)
		{
			// The horizontal pass sees the rows already erased by the vertical one.
			VerticalFiltering(bm0, lum1, lum2);
			HorizontalFiltering(bm0, lum1, lum2);
		}

		/// <summary>
		/// A row counts as dark if any of its stride bytes is black. A run of fewer than 100 dark
		/// rows is erased from lum1 and lum2 at the next all-white row. Once a run reaches 100
		/// rows, the first all-white row after it erases everything from that row to the bottom.
		/// </summary>
		public unsafe static void VerticalFiltering(BitmapData bm0, byte *lum1, byte *lum2)
		{
			int width=bm0.Width;			// width = larghezza	
			int height=bm0.Height;			// height = altezza del bitmap
			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			uint i, j, g;
			uint countcolor = 0;
			uint count = 0;
			
			//per tutte le righe dell'immagine
			for(i = 0; i < height; i++)
			{
				uint check = 0;
                for (j = 0; j < stride; j++)
				{
					//dal primo pixel all'ultimo fino a che il pixel è bianco
					if(*((lum1 + j) + i * stride)== BLACK)
					{
						break;
					}
					check++;
				}
				//se ci sono neri
				if (check < stride && count == 0)
				{
					countcolor++;
					if (countcolor >= 100)
					{
						count = 1;
					}
				}
				
				if (check == stride)
				{
					if(countcolor > 0 && count == 0)
					{
						for(g = 1; g <= countcolor; g++)
						{
							for(j = 0; j < stride; j++)
							{
								//tracciatura
								*((lum1 + j) + (i - g) * stride) = WHITE;
								*((lum2 + j) + (i - g) * stride) = WHITE;
							}
						}
						countcolor = 0;
					}
					else
						if (count == 1)
						{
							for(g = i; g < height; g++)
							{
								for(j = 0; j < stride; j++)
								{
									*((lum1 + j) + g * stride) = WHITE;
									*((lum2 + j) + g * stride) = WHITE;
								}
							}
						}
				}
			}
		}

		/// <summary>
		/// Applies the same rule across columns, on the result of VerticalFiltering. j steps
		/// through bytes, so the 100 limit here covers 100 byte columns, about 33 pixels.
		/// </summary>
		public unsafe static void HorizontalFiltering(BitmapData bm0, byte *lum1, byte *lum2)
		{
			int width=bm0.Width;			// width = larghezza	
			int height=bm0.Height;			// height = altezza del bitmap
			int stride=bm0.Stride;			// stride = numero di byte dell'imma
			uint i, j, g;
			uint countcolor = 0;
			uint count = 0;
			
			for(j = 0; j < stride; j++)
			{
				uint check = 0;
                for (i = 0; i < height; i++)
				{
					if(*((lum1 + j) + i * stride)== BLACK)
					{
						break;
					}
					check++;
				}
				if (check < height && count == 0)
				{
					countcolor++;
					if (countcolor >= 100)
					{
						count = 1;
					}
				}
                if (check == height)
				{
					if(countcolor > 0 && count == 0)
					{
						for(g = 1; g <= countcolor; g++)
						{
							for(i = 0; i < height; i++)
							{
								*((lum1 + (j - g)) + i * stride) = WHITE;
								*((lum2 + (j - g)) + i * stride) = WHITE;
							}
						}
						countcolor = 0;
					}
					else
						if (count == 1)
						{
							for(g = j; g < stride; g++)
							{
								for(i = 0; i < height; i++)
								{
									*((lum1 + g) + i * stride) = WHITE;
									*((lum2 + g) + i * stride) = WHITE;
								}
							}
						}
				}
			}
		}
		
		/// <summary>
		/// Counts the centre markers left in lum2 after filtering, testing only the first byte of
		/// each pixel. For each marker it paints a white disc of 3/4 the mean radius into lum: a
		/// radius of 20 gives 15, and 10 gives 7.
		/// </summary>
		public unsafe static uint CountPipelineGroup(BitmapData bm0, byte *lum, byte *lum2, uint white_border_ray)
		{
			int stride=bm0.Stride;			// stride = numero di byte dell'immagine
			int height=bm0.Height;			// height = altezza del bitmap
			int width=bm0.Width;			// width = larghezza dell'immagine bitmap
			
			uint i, j;
			uint count = 0;

            for (i = 0; i < width; ++i)
            {
                for (j = 0; j < height; ++j)
                {
                    if ((*(lum2 + 3 * i + j * stride)) == BLACK)
                    {
                        count++;
                        DrawFoundPipeClipped(bm0, lum, (int)i, (int)j, (int)(white_border_ray * 3 / 4), WHITE);
                    }
                }
            }

            return count;
		}
		
		/// <summary>
		/// Unlike DrawFoundPipe, this skips every pixel outside the image, so centres near an edge
		/// can be drawn.
		/// </summary>
		private unsafe static void DrawFoundPipeClipped(BitmapData bm0, byte *lum, int x, int y, int ray, byte color)
		{
			int stride = bm0.Stride;			// stride = numero di byte dell'immagine
			int height = bm0.Height;			// height = altezza del bitmap
			int width = bm0.Width;				// width = larghezza dell'immagine bitmap

			for (int dy = -ray; dy <= ray; dy++)
			{
				int yy = y + dy;
				if (yy < 0 || yy >= height)
					continue;
				for (int dx = -ray; dx <= ray; dx++)
				{
					int xx = x + dx;
					if (xx < 0 || xx >= width)
						continue;
					if ((int)Math.Sqrt(dx * dx + dy * dy) > ray)
						continue;
					byte* p = lum + yy * stride + 3 * xx;
					*p = color;
					*(p + 1) = color;
					*(p + 2) = color;
				}
			}
		}

		protected static void OnAdvancedStep(uint PercentualeAvanzamento)
		{
			if (advancedStep != null)
			{
				// The sender is null because the events are static.
				advancedStep(null,new AdvancedStepEventArgs(PercentualeAvanzamento)); 
			}
		}

		protected static void OnAdvancedCompleted()
		{
			if (advancedCompleted != null)
			{
				advancedCompleted(null,new System.EventArgs()); 
			}
		}
		public clsPipelineCounter()
		{

		}
	}
}
