/*
 * Reads an OLE DB connection string from a text file next to the executable when the window is
 * built. The buttons then run fixed UPDATE statements against that database, setting the day type
 * to '3' for listed FDate values in IOCALENDERDETAIL. Both update handlers pass their SQL to
 * ExecuteQuery, which opens a fresh connection for each call, runs the statement and writes the
 * outcome to LblStatus. If the connection string could not be read it stays null, and every update
 * stops before touching the database.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows;

namespace HolidayUpdaterTool
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Null when the file is missing or unreadable; ExecuteQuery checks for this before
        /// connecting.
        /// </summary>
        private string connStr;

        public MainWindow()
        {
            InitializeComponent();
            connStr = GetConnectionStringFromFile();
        }

        /// <summary>
        /// Looks for DBpath.txt in the assembly's folder, not the working directory, so the tool
        /// must sit beside that file. Surrounding whitespace and trailing newlines are trimmed.
        /// After showing a message it returns null if the file is absent or cannot be read.
        /// </summary>
        private string GetConnectionStringFromFile()
        {
            try
            {
                string dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string filePath = Path.Combine(dirPath, "DBpath.txt");

                if (!File.Exists(filePath))
                {
                    MessageBox.Show("برنامه را کنار نرم افزار اصلی قرار بده", "خطا", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return null;
                }

                return File.ReadAllText(filePath).Trim();
            }
            catch (Exception ex)
            {
                MessageBox.Show("خطا در خواندن فایل DBpath.txt: " + ex.Message, "خطا", MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
        }

        /// <summary>
        /// A result of zero affected rows gets its own message, apart from success, because no
        /// listed FDate matched. Any exception becomes the status text instead of propagating out
        /// of the click handler.
        /// </summary>
        private void ExecuteQuery(string query)
        {
            if (string.IsNullOrEmpty(connStr))
            {
                LblStatus.Text = "کانکشن معتبر نیست!";
                return;
            }

            try
            {
                using (OleDbConnection conn = new OleDbConnection(connStr))
                {
                    conn.Open();
                    using (OleDbCommand cmd = new OleDbCommand(query, conn))
                    {
                        int rows = cmd.ExecuteNonQuery();
                        if (rows == 0)
                        {
                            LblStatus.Text = "کوئری اجرا شد، اما هیچ سطری به\u200Cروزرسانی نشد.\nاحتمالاً تقویم در نرم\u200Cافزار ساخته نشده است.";
                        }
                        else
                        {
                            LblStatus.Text = $"موفق! {rows} ردیف به\u200Cروزرسانی شد.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LblStatus.Text = "خطا: " + ex.Message;
            }
        }

        private void Btn1405_Click(object sender, RoutedEventArgs e)
        {
            ProgressBar.Visibility = Visibility.Visible;

            // Every FDate in the list gets the same day type, and rows whose FDate is not listed
            // are left unchanged.
            string query1405 = @"UPDATE IOCALENDERDETAIL SET CALENDERDETAILIDAYTYPE = '3' WHERE FDate IN ('512801','512802','512803','512804','512812','512813','512825','512868','512876','512897','512938','512946','512955','512964','513039','513078','513092','513110','513128','513145','513155','513156','513165')";
            ExecuteQuery(query1405);

            ProgressBar.Visibility = Visibility.Collapsed;
        }

        private void Btn1406_Click(object sender, RoutedEventArgs e)
        {
            ProgressBar.Visibility = Visibility.Visible;

            string query1406 = @"UPDATE IOCALENDERDETAIL SET CALENDERDETAILIDAYTYPE = '3' WHERE FDate IN ('513166','513167','513168','513169','513177','513179','513223','513231','513242','513252','513253','513292','513300','513301','513309','513393','513432','513434','513493','513509','513510','513530')";
            ExecuteQuery(query1406);

            ProgressBar.Visibility = Visibility.Collapsed;
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
