/*
 * Compresses a string into Base64 text and back. ZipString writes the UTF-8 byte count as a 4-byte
 * little-endian int and follows it with the BZip2-compressed bytes, all in one memory stream, then
 * Base64-encodes the whole. UnzipString reverses those steps: it reads the count first and then
 * decompresses until it has that many bytes or the stream ends.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using ICSharpCode.SharpZipLib.BZip2;
using LitJson;

[Serializable]
public struct Zipper
{
	public static string ZipString(string sBuffer)    
	{
		MemoryStream ms = null;
		BZip2OutputStream dStream = null;
		string sRetorno;
		
	    try        
	    {
			ms = new MemoryStream();
			
			byte[] vetBytes = Encoding.UTF8.GetBytes(sBuffer);
			
			int size = vetBytes.Length;
			
			using(BinaryWriter writer = new BinaryWriter(ms,Encoding.UTF8))
			{

				// The length goes before the compressed data so UnzipString can read it first. For
				// "abc" it writes 3.
				writer.Write(size);
		
				dStream = new BZip2OutputStream(ms);            

				dStream.Write(vetBytes, 0, size);            
				// Closing the BZip2 stream flushes its last block. MemoryStream.ToArray still
				// returns the data after the stream is closed.
				dStream.Close();            

				sRetorno = Convert.ToBase64String(ms.ToArray()); 
	
				ms.Close();
				
				writer.Close();
			}           
	    }        
	    finally        
	    {            
	        if (dStream != null) dStream.Dispose();  
			if (ms != null) ms.Dispose();            
	    }        
		return sRetorno; 
	}
	
	public static string UnzipString(string compbytes)
	{
		string sRetorno;
		MemoryStream ms = null;
		BZip2InputStream dStream = null;

	    try        
	    {
			ms = new MemoryStream(Convert.FromBase64String(compbytes));  
			using(BinaryReader reader = new BinaryReader(ms,Encoding.UTF8))
			{
				int size = reader.ReadInt32();
				
				// A negative count is rejected before any decompression starts.
				if(size < 0)
				{
					throw new FormatException("Invalid compressed data size.");
				}
					
				dStream = new BZip2InputStream(ms);  
				
				byte[] vetBytes;
				
				using(MemoryStream output = new MemoryStream())
				{
					byte[] buffer = new byte[4096];
					int restante = size;
					int lidos;
					// Reads at most size bytes in chunks of up to 4096. For a size of 10000 that
					// is 4096, 4096, then 1808. If the stream ends early, the result is simply
					// shorter and no error is raised.
					while(restante > 0 && (lidos = dStream.Read(buffer, 0, Math.Min(buffer.Length, restante))) > 0)
					{
						output.Write(buffer, 0, lidos);
						restante -= lidos;
					}
					vetBytes = output.ToArray();
				}
				           
				dStream.Close();  
				
				ms.Close();
				
				sRetorno = Encoding.UTF8.GetString(vetBytes);
				
				reader.Close();
			}    
		}        
	    finally        
	    {            
	        if (dStream != null) dStream.Dispose(); 
			if (ms != null) ms.Dispose();                
	    }       

		return sRetorno; 	
	}
}
