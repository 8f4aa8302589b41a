using System;

namespace Utilities.BRIVOVO
{
    public static class TorritixPlatform
    {
        /// <summary>
        /// PlatformGeneration Enum
        /// </summary>
        public enum PlatformGeneration
        {
            Custom,
            Legacy,
            PowerVault,
            PowerEdge_SC,
            PowerEdge_6G,
            PowerEdge_7G,
            PowerEdge_8G,
            PowerEdge_9G,
            PowerEdge_10G,
            PowerEdge_11G
        };

        /// <summary>
        /// Gets PlatformGeneration from system name, using legacy tag formats.
        /// </summary>
        /// <param name="strSystemName">name of system</param>
        /// <returns>PlatformGeneration</returns>
        public static PlatformGeneration GetGenerationFromSystemName(string strSystemName)
        {
            // An empty name maps to Custom.
            if (strSystemName.Length == 0)
            {
                return PlatformGeneration.Custom;
            }

            // The SC and PowerVault substring tests run before the digit parsing, so any name
            // containing these letters never reaches it.
            if (strSystemName.Contains("sc")
                || strSystemName.Contains("SC")) // PowerEdge SC
                return PlatformGeneration.PowerEdge_SC;
            else if (strSystemName.Contains("nf")
                || strSystemName.Contains("NF")   // PowerVault DL1xxx
                || strSystemName.Contains("nx")
                || strSystemName.Contains("NX")
                || strSystemName.Contains("dl")
                || strSystemName.Contains("DL")
                || strSystemName.Contains("dp")
                || strSystemName.Contains("DP"))
                return PlatformGeneration.PowerVault;

            //Get generation
            int generationNumber; 
            // For these names the third character is the generation digit. For example, R710 gives
            // '1', which is 11G, and R900 gives '0', which is 10G. Every other digit also maps to
            // 11G.
            if (strSystemName.StartsWith("r")
                || strSystemName.StartsWith("R")
                || strSystemName.StartsWith("t")  //  PowerEdge 10G+
                || strSystemName.StartsWith("T")
                || strSystemName.StartsWith("m")
                || strSystemName.StartsWith("M"))
            {
                //  New naming convention starting with 10G
                //  PowerEdge names start with R/r, T/t, or M/m
                //  Genaration Number is the second digit
                generationNumber = Int32.Parse(strSystemName[2] + "");
                switch (generationNumber)
                {
                    case 0:
                        return PlatformGeneration.PowerEdge_10G;
                    case 1:
                        return PlatformGeneration.PowerEdge_11G;
                    // Only 0 and 1 are told apart; every other digit falls through to 11G.
                    default:
                        return PlatformGeneration.PowerEdge_11G;
                }
            }
            else //  legacy servers
            {
                //  Legacy servers names (800,830,840,850) are numbers
                // , the first digit signifies genaration
                generationNumber = Int32.Parse(strSystemName[1] + ""); 

                //  Special case - Care400
                if (strSystemName.Length < 4)
                    generationNumber = Int32.Parse(strSystemName[0] + "");
            }

            switch (generationNumber)
            {
                case 6:
                    return PlatformGeneration.PowerEdge_6G;
                case 7:
                    return PlatformGeneration.PowerEdge_7G;
                case 8:
                    return PlatformGeneration.PowerEdge_8G;
                case 9:
                    return PlatformGeneration.PowerEdge_9G;
                default:
                    return PlatformGeneration.Legacy;
            }
        }

        /// <summary>
        /// TorritixSystemType Enum
        /// </summary>
        public enum TorritixSystemType
        {
            Custom,
            Tower,
            Rack,
            Blade
        };

        /// <summary>
        /// Gets TorritixPlatformType (Tower/Rack/Blade) from system name using legacy name formats.
        /// </summary>
        /// <param name="strSystemName">name of system</param>
        /// <returns>TorritixPlatformType</returns>
        public static TorritixSystemType GetSystemTypeFromSystemName(string strSystemName)
        {
            // An empty name maps to Custom.
            if (strSystemName.Length == 0)
            {
                return TorritixSystemType.Custom;
            }

            // SC.  Remove SC label for the sake of further parsing.
            if (strSystemName.EndsWith("sc")
                || strSystemName.EndsWith("SC"))
            {
                // The trailing SC is stripped so that the suffix tests below see the bare model,
                // for example 1425sc becomes 1425.
                strSystemName = strSystemName.Substring(0, strSystemName.Length - 2);
            }

            //
            // We go through different naming conventions here.
            //
            // Blade
            if (strSystemName.EndsWith("mc") || strSystemName.EndsWith("MC"))
            {
                // Checked before the single-letter tests, because an "mc" name would otherwise
                // match "m" and fall through to later rules.
                return TorritixSystemType.Blade;
            }

            // 10G and 11G convention
            if (strSystemName.Contains("r") || strSystemName.Contains("R")) return TorritixSystemType.Rack;
            if (strSystemName.Contains("t") || strSystemName.Contains("T")) return TorritixSystemType.Tower;
            if (strSystemName.Contains("m") || strSystemName.Contains("M")) return TorritixSystemType.Blade;


            // Legacy SC naming convention.  "Care__"
            if (strSystemName.EndsWith("25") || strSystemName.EndsWith("35")) return TorritixSystemType.Rack;
            if (strSystemName.EndsWith("55")) return TorritixSystemType.Blade;
            if (strSystemName.EndsWith("50") || strSystemName.EndsWith("70") || strSystemName.EndsWith("60")) return TorritixSystemType.Rack;

            // Catch-all for towers
            return TorritixSystemType.Tower;
        }
    }
}
