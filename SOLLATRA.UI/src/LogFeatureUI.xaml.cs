using Microsoft.Win32;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag.Packets;
using SOLLATRA.SeaTag.Tags;
using System.IO.Ports;

namespace SOLLATRA.SeaTag
{
  /// <summary>
  /// Interaction logic for LogFeatureUI.xaml
  /// </summary>
  public partial class LogFeatureUI : UserControl
  {
    /// <summary>
    /// Reads the feature from DataContext; setting DataContext to any other type makes this cast
    /// throw.
    /// </summary>
    LogFeature Feature
    {
      get
      {
        return (LogFeature)DataContext;
      }
    }

    public LogFeatureUI(LogFeature feature)
    {
      // DataContext is set before InitializeComponent so the XAML bindings resolve against the
      // feature from the start.
      DataContext = feature;
      InitializeComponent();
    }

    /// <summary>
    /// Writes up to 100 log packets to a CSV file the user chooses, skipping empty packets. The
    /// file is created even when the log read fails to start.
    /// </summary>
    private async void DownloadBtn_Click(object sender, RoutedEventArgs e)
    {
      //begin saving the log to file

      //Get the save path
      SaveFileDialog saveFileDialog = new SaveFileDialog();

      //fetch the device model and serial number to populate the default file name
      UniversalFeature universal_f = Feature.Parent.FindFeature(SeaTagFeatureTypes.UniversalTagFeature) as UniversalFeature;

      DateTime time = DateTime.Now;

      // Default name is Model_Serial_Date_Year_Month_Day.csv; month 3 and day 5 appear as "3_5",
      // without zero padding.
      saveFileDialog.FileName = String.Format("{0}_{1}_Date_{2}_{3}_{4}.csv", 
        universal_f.Model.Value.ToString(), universal_f.SerialNumber.Value.ToString(),
        time.Year, time.Month, time.Day);

      // ShowDialog returns a nullable bool; only an explicit true goes on to the download.
      var result_bool = saveFileDialog.ShowDialog();

      //Continue if the user accepted
      if(result_bool.HasValue && result_bool.Value)
      {
        //open the file for writing
        using (StreamWriter writer = File.CreateText(saveFileDialog.FileName))
        {
          //Start a SOLLATRA session
          using (SOLLATRAComInterface session = await Feature.Parent.BeginComsSection())
          {
            //Start the SOLLATRA log read command
            if (await Feature.StartLogRead())
            {
              //Download packet by packet
              //Goal of 100 packets per call

              for(int i = 0; i < 100; ++i)
              {
                //read a packet into a string
                string packet_string = await Feature.GetNextPacket();

                //parse the string into a packet
                Packet packet = PacketFactory.ParsePacket(packet_string);

                //write the CSV representation of the packet to the file
                if (packet.PacketType != PacketTypes.Empty)
                  writer.Write(packet.CSVString);
              }
            }
          }
          await writer.FlushAsync();
        }
      }
    }

  }
}
