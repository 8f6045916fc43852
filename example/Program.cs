using System;
using System.IO;
using System.Linq;
using Beldevo.Year_2020_Rep.Configuration;
using Beldevo.Year_2020_Rep.ExcelSpliter.Model;
using GemBox.Spreadsheet;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Example
{
    /// <summary>
    /// Does the host program's part: picks the year, reads the split configuration, finds the
    /// report and splits the filled sheet into its templates, printing each file's path.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: ExcelSpliter.Example.exe <report name> <source.xlsx> <output folder>");
                return 2;
            }
            UserContext.Instance.CurrentYear = 2020;
            ModelSpliterConfig config = ExcelSpliterConfigReader.ReadReport(UserContext.Instance.CurrentYear);
            ModelSpliterItem item = config.Items.FirstOrDefault(itor => itor.Names.Contains(args[0]));
            if (item == null)
            {
                Console.Error.WriteLine("No report named \"{0}\" in the configuration of {1}.", args[0], UserContext.Instance.CurrentYear);
                return 1;
            }
            Directory.CreateDirectory(args[2]);
            ExcelFile source = ExcelFile.Load(args[1]);
            ExcelSpliter.Split(args[2], args[0], item, source, 1, DateTime.Now, token => Console.WriteLine(token.Item.FilePath));
            return 0;
        }
    }
}
