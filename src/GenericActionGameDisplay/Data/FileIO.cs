using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace GenericActionGameDisplay.Data
{
    class FileIO
    {
        const string dir = @"C:\SciFiData\";

        /// <summary>
        /// Reads Content/XML beside the program, wherever it is started from; a missing file or bad XML
        /// throws, and the stream is closed all the same.
        /// </summary>
        public SampleData loadData(string fileName)
        {
            String dirSave = Path.Combine(AppContext.BaseDirectory, "Content", "XML", fileName + ".xml");

            using FileStream fs = new FileStream(dirSave, FileMode.Open, FileAccess.Read, FileShare.Read);
            XmlSerializer xs = new XmlSerializer(typeof(SampleData));
            SampleData theData = (SampleData)xs.Deserialize(fs);
            fs.Close();
            return theData;
        }
        
        /// <summary>
        /// FileMode.Create truncates any existing file, so each call replaces the whole dump
        /// instead of appending.
        /// </summary>
        public void dumpDisplayData(List<DisplayDataGameVersion> data)
        {
            String dirSave = @"E:\SciFiGame\Data\" + "displayData.xml";
            FileStream fs = new FileStream(dirSave, FileMode.Create, FileAccess.Write, FileShare.Write);
            XmlSerializer xs = new XmlSerializer(typeof(List<DisplayDataGameVersion>));
            xs.Serialize(fs, data);
            fs.Close();
        }

        public void saveData(DisplayDataMasterCollection sampleData, String fileName)
        {
        }

    }
}
