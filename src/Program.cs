using System;
using System.Linq;
using System.IO;

namespace ByteHex2BinApplication
{
    class Program
    {
        enum InputArguments 
        { 
            CHECKSUM_BHEX_FNAME = 0,
	        CHECKSUM_BIN_FNAME =1
        };

	    public static int nibble_hex_ascii_code_2_number(int pi_byte) 
	    {
		    int hex_base_char_2_nibble;

		    //from 0 to '9'
		    if (pi_byte < 0x3A)
			    hex_base_char_2_nibble = 0x30;
		    //from 'A' to 'F'
		    else if (pi_byte < 0x47)
			    hex_base_char_2_nibble = (0x37);
		    //from 'a' to 'f'
		    else 
			    hex_base_char_2_nibble = (0x57);
    		
		    // Any character outside 0-9, A-F or a-f still gets a value here, without any error.
		    return (pi_byte-hex_base_char_2_nibble);
	    }

        static void Main(string[] args)
        {
            StreamReader sr; FileStream br; 

            sr = File.OpenText(args[(int)InputArguments.CHECKSUM_BHEX_FNAME]);

            br = new FileStream(args[(int)InputArguments.CHECKSUM_BIN_FNAME],
                            FileMode.Create, FileAccess.Write);
            using StreamReader sr_closer = sr; using FileStream br_closer = br;//Closed on any exit, so what was written is kept

            int [] symbol_as_nibble = {0,0};
            int [] hex_ascii_code   = {0,0};

            int count; int i;
            String line;
            for(count =0; (line = sr.ReadLine()) != null; count++)//Loop over HEX file
            {
                if (line.Length < 2) { count--; continue; }//A line too short to hold a byte is skipped
                for (i = 0; i < 2; i++) 
                {
                  // Only the first two characters are read, so anything after them on a line is
                  // ignored.
                  hex_ascii_code[i] = line[i];
                  symbol_as_nibble[i]= nibble_hex_ascii_code_2_number(hex_ascii_code[i]);
                } 

                // Each line gives one byte as high nibble then low nibble, e.g. "3F" gives 3*16+15
                // = 63.
                byte b = (byte)(symbol_as_nibble[0] * 0x10 + symbol_as_nibble[1]);
                br.WriteByte(b);
            }


            Console.Write(count); Console.WriteLine(": bytes were converted to binary file");
            Console.Write((count + 0x0000FFFFF) / 0x000100000 * 0x000100000);//The natural file size rounded to the next 1MB
            Console.WriteLine(": is  the expected file size");

            br.Close();
            sr.Close();

        }
    }
}
