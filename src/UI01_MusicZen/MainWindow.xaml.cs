/*
 * Sorts MP3 files by their ID3v2 tags. Every .mp3 under a source folder is moved or copied into a
 * folder tree and a file name built from its tags, under a destination folder. process_bttn_Click
 * copies the form settings into the shared obj, checks the folders, locks the controls and starts
 * the BackgroundWorker. bw_DoWork lists the files, cleans the tags and builds a path and name for
 * each file, logs problems to Info.txt in the destination and reports progress, which
 * bw_ProgressChanged shows. bw_RunWorkerCompleted unlocks the form. Basic mode uses one of nine
 * fixed layouts picked with arrow buttons, and advanced mode uses tag names dragged onto drop
 * slots.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using Form = System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using ID3;
using System.Reflection;

namespace UI01_MusicZen
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs the sorting pass off the UI thread. Its handlers are wired in the constructor, and
        /// IsBusy keeps a second run from starting while one is in progress.
        /// </summary>
        BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// License status text for the license window. Key_icon_active_bttn_Click upper-cases its
        /// first character, so it must not be empty before that button is clicked.
        /// </summary>
        public string licState { get; set; }
        /// <summary>
        /// License type, shown as "Type: ..." in the license window.
        /// </summary>
        public string licType { get; set; }
        /// <summary>
        /// Copied, together with userEmail, into the license window labels by
        /// Key_icon_active_bttn_Click.
        /// </summary>
        public string userName { get; set; }
        public string userEmail { get; set; }
        /// <summary>
        /// Settings and counters shared by the UI thread and the worker. process_bttn_Click and
        /// labelsHaveContent fill it before RunWorkerAsync. bw_DoWork reads it and writes only
        /// duplicate, fileName and source. bw_RunWorkerCompleted clears the two no-tag flags so
        /// they do not carry over into the next run.
        /// </summary>
        private MusicZen.GUI obj = new MusicZen.GUI();
        /// <summary>
        /// Background and content that a drop label had when a drag entered it, restored by
        /// dropLabels_DragLeave. One pair of fields serves every label, so it holds only the state
        /// from the most recent drag.
        /// </summary>
        private Brush _previousBackgroundColor;
        private string _content;
        
        /// <summary>
        /// The single license window. It is kept here so the key buttons can reopen or focus it,
        /// and close_button_Click can close it along with the main window.
        /// </summary>
        MusicZen.license licenceForm;
        
        public MainWindow()
        {
            // InitializeComponent must run first, because it creates the named controls that every
            // handler below uses.
            InitializeComponent();
            // Both flags must be set before the worker is used. ReportProgress and CancelAsync
            // throw InvalidOperationException when their flag is false.
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // DoWork runs on a thread-pool thread. ProgressChanged and RunWorkerCompleted are
            // raised back on the UI thread, so they can update controls directly, while DoWork
            // goes through Dispatcher.Invoke.
            bw.DoWork +=
            new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged +=
            new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted +=
            new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }


        /// <summary>
        /// Copies the form into obj, checks it and starts the worker. The copy has to happen here
        /// because bw_DoWork runs off the UI thread and reads only obj. numberBox1 selects the
        /// mode: "0" reads the basic layout code, and "1" reads the four folder slots, the five
        /// file-name slots and the separator.
        /// </summary>
        private void process_bttn_Click(object sender, RoutedEventArgs e)
        {
            
            //get the source and destination paths
            obj.source = sourceFolder_txtbox.Text;
            obj.destination = destinationFolder_txtbox.Text;
            // IsChecked is a nullable bool. bw_DoWork tests move and copy with == true, so a null
            // state counts as not selected.
            obj.move = moved_radia.IsChecked;
            obj.copy = copied_radia.IsChecked;
            // Duplicate counter for this run. bw_DoWork adds to it and sets it back to 0 after
            // reporting.
            obj.duplicate = 0;
            obj.numberBox1 = numberBox1.Content.ToString();

            // Only the settings of the active mode are copied. The fields of the other mode keep
            // their earlier values, and that mode's branch in bw_DoWork does not read them.
            if (obj.numberBox1 == "0")
            {
                // Basic mode: the layout code "0" to "8", set by the arrow buttons and read by
                // CreateNewSongPath.
                obj.numberBox = numberBox.Content.ToString();
            }
            else if (obj.numberBox1 == "1")
            {

                // Advanced mode: the tag names in the four folder slots, as an empty string where
                // a slot holds nothing.
                obj.dropLabel1 = dropLabel1.Content.ToString();
                obj.dropLabel2 = dropLabel2.Content.ToString();
                obj.dropLabel3 = dropLabel3.Content.ToString();
                obj.dropLabel4 = dropLabel4.Content.ToString();

                // Tag names in the five file-name slots, compacted later by checkFileLabels.
                obj.fileDropLabel1 = fileEdit_dropLabel1.Content.ToString();
                obj.fileDropLabel2 = fileEdit_dropLabel2.Content.ToString();
                obj.fileDropLabel3 = fileEdit_dropLabel3.Content.ToString();
                obj.fileDropLabel4 = fileEdit_dropLabel4.Content.ToString();
                obj.fileDropLabel5 = fileEdit_dropLabel5.Content.ToString();

                // SelectedIndex is -1 when nothing is chosen. labelsHaveContent refuses that case
                // whenever file-name tags are set, and CreateFileName2 maps 0, 1 and 2 to
                // separators.
                obj.separator = separator_comboBox.SelectedIndex;

            }



            // IsBusy is tested first, so the short-circuit skips pathOK and its dialogs while a
            // run is active. pathOK also shows the confirmation prompts for the C: drive.
            if (!bw.IsBusy && pathOK(GetSourceFolder(), GetDestFolder()))
            {
                // Advanced mode must also pass labelsHaveContent. It may ask the user to confirm
                // empty slot sets, and it sets the no-folder and no-rename flags in obj.
                if (obj.numberBox1 == "1")
                {
                    //check to see if the tag labels have content
                    if (labelsHaveContent())
                    {
                        // The controls stay locked for the whole run, and bw_RunWorkerCompleted
                        // re-enables them in every outcome. The drop labels and the separator are
                        // locked too, so the tag layout cannot change mid-run.
                        cancel_bttn.Visibility = Visibility.Visible;
                        progressBar1.Visibility = Visibility.Visible;
                        status_label.Visibility = Visibility.Visible;

                        sourceFolder_txtbox.IsEnabled = false;
                        destinationFolder_txtbox.IsEnabled = false;
                        change_button.IsEnabled = false;
                        moved_radia.IsEnabled = false;
                        copied_radia.IsEnabled = false;
                        browse_bttn1.IsEnabled = false;
                        browse_bttn2.IsEnabled = false;

                        process_bttn.Visibility = Visibility.Hidden;

                        dropLabel4.IsEnabled = false;
                        dropLabel3.IsEnabled = false;
                        dropLabel2.IsEnabled = false;
                        dropLabel1.IsEnabled = false;
                         editUndo_button.IsEnabled = false;
                        
                        fileEdit_dropLabel5.IsEnabled = false;
                        fileEdit_dropLabel4.IsEnabled = false;
                        fileEdit_dropLabel3.IsEnabled = false;
                        fileEdit_dropLabel2.IsEnabled = false;
                        fileEdit_dropLabel1.IsEnabled = false;
                        separator_comboBox.IsEnabled = false;
                        
                        // Returns at once; the work continues in bw_DoWork.
                        bw.RunWorkerAsync();
                    }
                }
                else
                {

                    // Basic mode locks only the controls the two modes share; the drop labels and
                    // separator play no part in this mode.
                    cancel_bttn.Visibility = Visibility.Visible;
                    progressBar1.Visibility = Visibility.Visible;
                    status_label.Visibility = Visibility.Visible;

                    sourceFolder_txtbox.IsEnabled = false;
                    destinationFolder_txtbox.IsEnabled = false;
                    change_button.IsEnabled = false;
                    moved_radia.IsEnabled = false;
                    copied_radia.IsEnabled = false;
                    browse_bttn1.IsEnabled = false;
                    browse_bttn2.IsEnabled = false;

                    process_bttn.Visibility = Visibility.Hidden;
                    bw.RunWorkerAsync();
                }
            }
        }





        /// <summary>
        /// Worker body. It lists every .mp3 under obj.source. For each file it reads the tags,
        /// cleans them, builds a destination folder and file name for the current mode, skips names
        /// that already exist, and moves or copies the file while counting each kind of failure.
        /// After the loop it prunes empty folders, reports the final progress, writes a summary to
        /// Info.txt and shows message boxes. Errors on one file are logged and the loop goes on,
        /// but a full disk stops the loop.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {


            // The sender is bw itself. It is needed for CancellationPending and ReportProgress.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Start time, used for the elapsed-time lines of the summary.
            DateTime startTime = getTime();


            try
            {
                //find source drive
                if (obj.source.ToLower() != "c:\\" && obj.source.ToLower() != "c:/")
                {
                    // DirectoryInfo only parses the path here, and Parent is null for a drive root
                    // such as D:\. Such a root only earns an informational note, because the c:\
                    // and c:/ forms were already confirmed in checkForC.
                    DirectoryInfo dInfo = new DirectoryInfo(obj.source);
                    if (dInfo.Parent == null)
                        Form.MessageBox.Show("I noticed the source folder is a parent directory. " +
                            "Please note that it may take longer for your files to process if your directory contains a large amount of MP3 files.", "Information");
                }
               
                // A bare "c:" is turned into the root "C:\" both in obj and in the text box. The
                // text box belongs to the UI thread, so that change goes through
                // Dispatcher.Invoke.
                if (obj.source.ToLower() == "c:")
                {
                    Dispatcher.Invoke(new Action(() => sourceFolder_txtbox.Text = "C:\\"));
                    obj.source = "C:\\";
                   
                }
               

                //create a list to hold all the files read from source
                List<string> foundFiles = new List<string>();

                // Progress 0 puts the bar into indeterminate mode in bw_ProgressChanged while the
                // file tree is walked, which can take long on a whole drive. listSongs fills
                // foundFiles in place, and its array copy is what the loops and all the totals
                // below use.
                worker.ReportProgress(0, "Collecting files..  ");

                //pass the listSongs method the source and the list of found files
                string[] songListA = listSongs(obj.source, foundFiles, obj.destination).ToArray();


                // pFlag counts files actually moved or copied. iFlag counts files handled in any
                // way and drives the progress bar. The other counters feed the error summary
                // written after the loop.
                int pFlag = 0;                      //files processed
                // decimal keeps the fraction in iFlag / listCount. With 3 of 8 files done, 3m / 8
                // * 100 = 37.5, which is cast to 37; integer division would give 0.
                decimal iFlag = 0;                 //increment
                // Holds the latest percentage before it is cast to int for ReportProgress.
                decimal x = 0;
                // CreateNewSongPath sets this to the layout code, and CreateFileName then reads it
                // to pick the matching file-name pattern.
                string flagger = "0";              //flag for identify genre creation path
                // Counts songs for which no destination folder could be built.
                int errorFlagCount = 0;
                int pathTooLongCount = 0;           //used in counting possible exceptions
                int accessDeniedCount = 0;          //used in counting possible exceptions
                int directoryNotCreatedCount = 0;   //used in counting possible exceptions
                int argumentExceptionCount = 0;     //used in counting possible exceptions
                int otherExceptionCount = 0;        //used in counting other file exceptions
                int IOExceptionCount = 0;           //used in counting IO exceptions
                int errorTotalCount = 0;            //used in counting all error files

               

                

                //begin loop on each file in song list array
                int listCount = songListA.Length;

                
                // Advanced mode: folders and names come from the tag names dragged onto the drop
                // labels.
                if (obj.numberBox1 == "1")
                {
                    // Both counts start at zero because checkFolderLabels and checkFileLabels use
                    // them as the next free index while compacting the slots.
                    int folderTagCount = 0;
                    int fileTagCount = 0;

                    // Built once per run, since the slots cannot change while the controls are
                    // locked.
                    string[] folderTags = checkFolderLabels(ref folderTagCount);
                    string[] fileTags = checkFileLabels(ref fileTagCount);
                    

                    // Loops over the array taken before the run, so files added to the source
                    // meanwhile are not picked up.
                    foreach (string song in songListA)
                    {
                        // Cancellation is checked before each file, so the file in progress always
                        // finishes. Setting e.Cancel makes bw_RunWorkerCompleted see Cancelled.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        try
                        {
                            //create fileInfo
                            FileInfo thisSong = new FileInfo(song);

                            //gather file information
                            string fullName = thisSong.FullName;
                            // listSongs already asked for *.mp3, but a three-letter extension in a
                            // search pattern also matches longer extensions such as .mp3x. The
                            // exact suffix is therefore checked again, ignoring case.
                            bool isMp3 = song.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase);

                            if (isMp3)
                            {

                                string parent = thisSong.Directory.ToString();
                                string folderName = thisSong.Directory.Name;
                                string fileName = thisSong.Name;

                                // Kept in obj because CreateFileName2 reuses the original name
                                // unchanged when renaming is turned off.
                                obj.fileName = thisSong.Name;

                                // Stays empty when no folder could be built, which sends the song
                                // to the logging branch below.
                                string theSong = "";



                                //make call to ID3 library
                                ID3Info info = new ID3Info(fullName, true);

                                // Standard ID3v2 frame IDs: TIT2 title, TPE1 lead artist, TPE2
                                // band or album artist, TALB album, TRCK track number, TYER year
                                // and TCON genre.
                                var title = info.ID3v2Info.GetTextFrame("TIT2");

                                var artist = info.ID3v2Info.GetTextFrame("TPE1");
                                var albumArtist = info.ID3v2Info.GetTextFrame("TPE2");
                                var album = info.ID3v2Info.GetTextFrame("TALB");
                                // TRCK may hold a position with a total, such as "7/12".
                                // CheckTrackNumber reduces it later.
                                var track = info.ID3v2Info.GetTextFrame("TRCK");
                                var year = info.ID3v2Info.GetTextFrame("TYER");
                                var genre = info.ID3v2Info.GetTextFrame("TCON");

                                //clean components
                                artist = CheckArtist(artist, albumArtist, song);
                                // Each check turns an empty value into an "Unknown ..." name and
                                // strips characters that a file or folder name cannot hold, so the
                                // path builders can join the values directly. The artist above may
                                // already have become the album artist.
                                album = CheckAlbum(album, song);
                                year = CheckYear(year, song);
                                // getGenre also turns ID3v1 numeric references such as "(17)" into
                                // genre names.
                                genre = getGenre(genre, song);





                                // flagger is passed by ref, but CreateNewSongPath2 does not change
                                // it. The folder tags are applied starting from the last filled
                                // slot, and a no-folder run returns the destination itself.
                                string nSongPath = CreateNewSongPath2(folderTags, artist, albumArtist, album, year, genre, song, obj.destination, ref flagger, folderTagCount);






                                //create folder path|  if we have no path this is an error
                                if (!(string.IsNullOrEmpty(nSongPath)))
                                {

                                    //clean song path
                                    CleanInput(ref nSongPath);

                                       //create new file name|  if we have no name this is an error
                                    theSong = CreateFileName2(fileTags, artist, albumArtist, album, year, genre, track, title, song, fileName, nSongPath, obj.source, obj.destination, fileTagCount);


                                    // CleanInput is the right cleaner for full paths because it
                                    // keeps the backslash and the colon, which the drive letter
                                    // and separators need. fileNameCleanUp has already cleaned
                                    // each part.
                                    CleanInput(ref theSong);
                                }
                                else
                                {

                                    //log
                                    write_to_error_file("Could not create a destination path for this song:    " + song, obj.destination);
                                    // Reported as "Unable to create path" in the summary.
                                    errorFlagCount++;

                                }



                                //if theSong is not empty
                                if (!(string.IsNullOrEmpty(theSong)))
                                {

                                    //check for duplicates, if none then continue with Move or Copy
                                    if (FileExist(theSong))       // if file is duplicate
                                    {

                                        // An existing target is never overwritten. The song stays
                                        // where it is, is logged, and counts toward the duplicates
                                        // in the summary.
                                        write_to_error_file("Duplicate file:    " + song, obj.destination);
                                        obj.duplicate += 1;


                                    }
                                    //MOVE
                                    else if (!FileExist(theSong))     //if file doesn't exist move to destination
                                    {


                                        // If neither move nor copy is true, the file is left
                                        // untouched and ends up among the "Other exceptions" in
                                        // the summary.
                                        if (obj.move == true)
                                        {
                                            if (!string.IsNullOrEmpty(nSongPath))
                                            {
                                                try
                                                {

                                                    // CreateDirectory builds every missing folder level
                                                    // and does nothing if the folder exists, so songs of
                                                    // one album share the folder.
                                                    Directory.CreateDirectory(nSongPath);
                                                    File.Move(song, theSong);

                                                    pFlag++;

                                                }
                                                catch (PathTooLongException ptlEx)
                                                {
                                                    // PathTooLongException derives from IOException, so
                                                    // it has to be caught before the broader handler
                                                    // below.
                                                    write_to_error_file("This file was not moved. The path is too long:    " + song, obj.destination);
                                                    pathTooLongCount++;

                                                }

                                                catch (Exception ex) when (!isDiskFull(ex))
                                                {
                                                    // The when filter lets disk-full errors pass this
                                                    // handler, so they reach the per-song IOException
                                                    // handler, which stops the loop. Any other failure
                                                    // of CreateDirectory, Move or Copy is counted as a
                                                    // directory error.
                                                    write_to_error_file("This file did not moved. Could not create directory:    " + song, obj.destination);
                                                    directoryNotCreatedCount++;

                                                }
                                            }

                                        }

                                        //COPY
                                        else if (obj.copy == true)
                                        {
                                            if (!string.IsNullOrEmpty(nSongPath))
                                            {
                                                try
                                                {

                                                    Directory.CreateDirectory(nSongPath);
                                                    File.Copy(song, theSong);

                                                    pFlag++;

                                                }
                                                catch (PathTooLongException ptlEx)
                                                {
                                                    write_to_error_file("This file did not copy. The path is too long:    " + song, obj.destination);
                                                    pathTooLongCount++;

                                                }

                                                catch (Exception ex) when (!isDiskFull(ex))
                                                {
                                                    write_to_error_file("This file did not copy. Could not create directory:    " + song, obj.destination);
                                                    directoryNotCreatedCount++;
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    //LOG
                                    write_to_error_file("There was an error creating the destination path for this song:    " + song, obj.destination);
                                }
                            }
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            // Per-song handlers: the error is logged and counted, then the loop
                            // goes on with the next file.
                            write_to_error_file(ex.Message, obj.destination);
                            accessDeniedCount++;

                        }
                        catch (ArgumentException ex)
                        {
                            write_to_error_file(ex.Message, obj.destination);
                            argumentExceptionCount++;

                        }
                        catch (OverflowException ex)
                        {
                            write_to_error_file(ex.Message, obj.destination);
                            otherExceptionCount++;

                        }
                        catch (IOException ex)
                        {
                            // A full disk ends the loop, since every later file would fail the
                            // same way. The files not reached show up as "Other exceptions" in the
                            // summary.
                            if (isDiskFull(ex))
                            {
                                MessageBox.Show(ex.Message, "MusicZen");
                                break;
                            }
                            write_to_error_file(ex.Message, obj.destination);
                            IOExceptionCount++;

                            

                        }
                        catch (Exception ex)
                        {

                            // Other exceptions are logged without a counter. The summary picks
                            // them up through the gap between files read and files accounted for.
                            write_to_error_file(ex.Message, obj.destination);

                        }


                        //update progressBar
                        iFlag++;
                        // The percentage is computed after every file, whatever its outcome. When
                        // it truncates to 0, for example 1 of 200 files giving 0.5,
                        // bw_ProgressChanged treats it like the start and shows the indeterminate
                        // bar.
                        x = (iFlag / listCount) * 100;
                        int percentProgress = (int)x;
                        worker.ReportProgress(percentProgress, "Processing...");


                    }//end foreach loop

                }




                else
                {
                     
                    //second part - processing
                    foreach (string song in songListA)        //loop through each mp3 file...
                    {

                        // Basic mode follows the same per-file flow as above, with the fixed
                        // layout chosen by obj.numberBox.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }

                        try
                        {
                            //create fileInfo
                            FileInfo thisSong = new FileInfo(song);

                            //gather file information
                            string fullName = thisSong.FullName;
                            bool isMp3 = song.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase);

                            if (isMp3)
                            {

                                string parent = thisSong.Directory.ToString();
                                string folderName = thisSong.Directory.Name;
                                string fileName = thisSong.Name;
                                string theSong = "";



                                //make call to ID3 library
                                ID3Info info = new ID3Info(fullName, true);

                                var title = info.ID3v2Info.GetTextFrame("TIT2");

                                var artist = info.ID3v2Info.GetTextFrame("TPE1");
                                var albumArtist = info.ID3v2Info.GetTextFrame("TPE2");
                                var album = info.ID3v2Info.GetTextFrame("TALB");
                                var track = info.ID3v2Info.GetTextFrame("TRCK");
                                var year = info.ID3v2Info.GetTextFrame("TYER");
                                var genre = info.ID3v2Info.GetTextFrame("TCON");

                                //clean components.  if no value there pass Unknown Values
                                artist = CheckArtist(artist, albumArtist, song);
                                album = CheckAlbum(album, song);
                                year = CheckYear(year, song);
                                genre = getGenre(genre, song);
                                // Drops the last four characters, which are the ".mp3" suffix
                                // confirmed by isMp3 above. CreateFileName passes the bare name on
                                // to CheckTitle.
                                fileName = getFileName(fileName);


                                //create folder path|  if we have no path this is an error
                                string nSongPath = CreateNewSongPath(artist, albumArtist, album, year, genre, song, obj.destination, ref flagger, obj.numberBox);

                                // An empty path comes from a layout code outside "0" to "8" in
                                // CreateNewSongPath.
                                if (!(string.IsNullOrEmpty(nSongPath)))
                                {

                                    //clean song path
                                    CleanInput(ref nSongPath);

                                    //create new file name|  if we have no name this is an error
                                    theSong = CreateFileName(track, artist, albumArtist, album, title, nSongPath, flagger, fileName, song, obj.source, obj.destination);


                                    // CreateFileName returns an empty string when the track number
                                    // cannot be read. That case falls to the else branch below and
                                    // is logged without a counter.
                                    CleanInput(ref theSong);
                                }
                                else
                                {

                                    //log
                                    write_to_error_file("Could not create a destination path for this song:    " + song, obj.destination);
                                    errorFlagCount++;

                                }


                                //if theSong is not empty
                                if (!(string.IsNullOrEmpty(theSong)))
                                {

                                    //check for duplicates, if none then continue with Move or Copy
                                    if (FileExist(theSong))       // if file is duplicate
                                    {

                                        write_to_error_file("Duplicate file:    " + song, obj.destination);
                                        obj.duplicate += 1;


                                    }
                                    //MOVE
                                    else if (!FileExist(theSong))     //if file doesn't exist move to destination
                                    {

                                        if (obj.move == true)
                                        {
                                            if (!string.IsNullOrEmpty(nSongPath))
                                            {
                                                try
                                                {
                                                    Directory.CreateDirectory(nSongPath);
                                                    File.Move(song, theSong);

                                                    pFlag++;

                                                }
                                                catch (PathTooLongException ptlEx)
                                                {
                                                    write_to_error_file("This file was not moved. The path is too long:    " + song, obj.destination);
                                                    pathTooLongCount++;

                                                }

                                                catch (Exception ex) when (!isDiskFull(ex))
                                                {
                                                    write_to_error_file("This file did not moved. Could not create directory:    " + song, obj.destination);
                                                    directoryNotCreatedCount++;

                                                }
                                            }

                                        }

                                        //COPY
                                        else if (obj.copy == true)
                                        {
                                            if (!string.IsNullOrEmpty(nSongPath))
                                            {
                                                try
                                                {
                                                    Directory.CreateDirectory(nSongPath);
                                                    File.Copy(song, theSong);

                                                    pFlag++;

                                                }
                                                catch (PathTooLongException ptlEx)
                                                {
                                                    write_to_error_file("This file did not copy. The path is too long:    " + song, obj.destination);
                                                    pathTooLongCount++;

                                                }

                                                catch (Exception ex) when (!isDiskFull(ex))
                                                {
                                                    write_to_error_file("This file did not copy. Could not create directory:    " + song, obj.destination);
                                                    directoryNotCreatedCount++;
                                                }
                                            }

                                        }
                                    }
                                }

                                else
                                {
                                    //LOG
                                    write_to_error_file("There was an error creating the destination path for this song:    " + song, obj.destination);
                                }
                            }
                        } //end try

                        catch (UnauthorizedAccessException ex)
                        {
                            write_to_error_file(ex.Message, obj.destination);
                            accessDeniedCount++;

                        }
                        catch (ArgumentException ex)
                        {
                            write_to_error_file(ex.Message, obj.destination);
                            argumentExceptionCount++;

                        }
                        catch (OverflowException ex)
                        {
                            write_to_error_file(ex.Message, obj.destination);
                            otherExceptionCount++;

                        }
                        catch (IOException ex)
                        {
                            if (isDiskFull(ex))
                            {
                                MessageBox.Show(ex.Message, "MusicZen");
                                break;
                            }
                            write_to_error_file(ex.Message, obj.destination);
                            IOExceptionCount++;

                           

                        }
                        catch (Exception ex)
                        {

                            write_to_error_file(ex.Message, obj.destination);

                        }


                        //update progressBar
                        iFlag++;
                        x = (iFlag / listCount) * 100;
                        int percentProgress = (int)x;
                        worker.ReportProgress(percentProgress, "Processing...");


                    }//end foreach loop
                }

                // After a move, emptied folders are pruned from the source tree. After a copy only
                // the destination tree is pruned, because the source still holds its files.
                if (obj.move == true)
                {

                    processEmptyDirectory(obj.source, obj.destination);

                }
                if (obj.copy == true)
                {

                    // The destination is also where errors from pruning are logged.
                    processEmptyDirectory(obj.destination, obj.destination);

                }


                //sets progress and info label
                if (songListA.Length != 0)
                {
                    // The final status text sets the bar colour in bw_ProgressChanged:
                    // "Cancelled!" turns it orange-red and any other text turns it green.
                    if (worker.CancellationPending)
                    {
                        x = (iFlag / songListA.Length) * 100;
                        worker.ReportProgress((int)x, "Cancelled!");
                    }
                    else
                    {
                        x = (iFlag / songListA.Length) * 100;
                        worker.ReportProgress((int)x, "Done!");
                    }
                }
                else
                {
                    if (worker.CancellationPending)
                    {
                        // With no files the percentage is -1 rather than 0, so bw_ProgressChanged
                        // does not switch back to the indeterminate bar.
                        x = -1;
                        worker.ReportProgress((int)x, "Cancelled!");
                    }
                    else
                    {
                        x = -1;
                        worker.ReportProgress((int)x, "Done!");
                    }
                }


                
                // Chooses the summary message. Partial success, where some but not all files were
                // processed, gets its own message in singular or plural wording. Otherwise the
                // message covers no files found, no files processed, or every file processed.
                if (pFlag < songListA.Length && pFlag != 0)
                {
                    if (pFlag == 1)
                    {
                        // Each branch writes the same block to Info.txt: a blank line, the current
                        // time, the elapsed time and the counts.
                        TimeSpan timeElapsed = getTime() - startTime;
                        write_to_error_file(" ", obj.destination);
                        write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                        write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                        write_to_error_file("------ Total Files Read: " + songListA.Length, obj.destination);
                        write_to_error_file("------ Processed: " + pFlag, obj.destination);
                        MessageBox.Show(songListA.Length + " music files were read but only " + pFlag + " was processed. See file \"Info.txt\" in destination folder for details.", "MusicZen");
                    }
                    if (pFlag > 1)
                    {
                        TimeSpan timeElapsed = getTime() - startTime;
                        write_to_error_file(" ", obj.destination);
                        write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                        write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                        write_to_error_file("------ Total Files Read: " + songListA.Length, obj.destination);
                        write_to_error_file("------ Processed: " + pFlag, obj.destination);
                        MessageBox.Show(songListA.Length + " music files were read but only " + pFlag + " were processed. See file \"Info.txt\" in destination folder for details.", "MusicZen");
                    }
                }

                else
                {
                    if (songListA.Length == 0)
                    {

                        TimeSpan timeElapsed = getTime() - startTime;
                        write_to_error_file(" ", obj.destination);
                        write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                        write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                        write_to_error_file("------ Total Files Read: " + songListA.Length, obj.destination);
                        write_to_error_file("------ Processed: " + pFlag, obj.destination);
                        MessageBox.Show("No music files were found.", "MusicZen");
                    }
                    else if (pFlag == 0)
                    {
                        TimeSpan timeElapsed = getTime() - startTime;
                        write_to_error_file(" ", obj.destination);
                        write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                        write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                        write_to_error_file("------ Total Files Read: " + songListA.Length, obj.destination);
                        write_to_error_file("------ Processed: " + pFlag, obj.destination);
                        MessageBox.Show("No music files were processed. See file \"Info.txt\" in destination folder for details.", "MusicZen");
                    }
                    else if (songListA.Length == 1)
                    {
                        // Reached only when every file was processed. The wording depends on copy
                        // versus move and on one file versus several.
                        if (obj.copy == true)
                        {
                            TimeSpan timeElapsed = getTime() - startTime;
                            write_to_error_file(" ", obj.destination);
                            write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                            write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                            write_to_error_file("------ Cheers! " + songListA.Length + " music file was copied successfully!!", obj.destination);
                            write_to_error_file(" ", obj.destination);
                            MessageBox.Show("Cheers! " + songListA.Length + " music file was copied successfully!!", "MusicZen");
                        }
                        else
                        {
                            TimeSpan timeElapsed = getTime() - startTime;
                            write_to_error_file(" ", obj.destination);
                            write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                            write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                            write_to_error_file("------ Cheers! " + songListA.Length + " music file was moved successfully!!", obj.destination);
                            write_to_error_file(" ", obj.destination);
                            MessageBox.Show("Cheers! " + songListA.Length + " music file was moved successfully!!", "MusicZen");
                        }
                    }
                    else
                    {
                        if (obj.copy == true)
                        {
                            TimeSpan timeElapsed = getTime() - startTime;
                            write_to_error_file(" ", obj.destination);
                            write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                            write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                            write_to_error_file("------ Cheers! " + songListA.Length + " music files were copied successfully!!", obj.destination);
                            write_to_error_file(" ", obj.destination);
                            MessageBox.Show("Cheers! " + songListA.Length + " music files were copied successfully!!", "MusicZen");
                        }
                        else
                        {
                            TimeSpan timeElapsed = getTime() - startTime;
                            write_to_error_file(" ", obj.destination);
                            write_to_error_file("------ Date/Time: " + getTime(), obj.destination);
                            write_to_error_file("------ Time Elapsed: " + timeElapsed, obj.destination);
                            write_to_error_file("------ Cheers! " + songListA.Length + " music files were moved successfully!!", obj.destination);
                            write_to_error_file(" ", obj.destination);
                            MessageBox.Show("Cheers! " + songListA.Length + " music files were moved successfully!!", "MusicZen");
                        }
                    }

                }


                // Each non-zero counter adds a line to Info.txt and adds its value to
                // errorTotalCount. Duplicates are also announced in a message box, and
                // obj.duplicate is reset for the next run.
                if (obj.duplicate > 0)
                {
                    MessageBox.Show(obj.duplicate + " out of " + songListA.Length + " music files were duplicates.", "MusicZen");
                    write_to_error_file("------ Duplicates: " + obj.duplicate, obj.destination);
                    errorTotalCount = errorTotalCount + obj.duplicate;
                    obj.duplicate = 0;
                }

                if ((errorFlagCount > 0))
                {
                    write_to_error_file("------ Unable to create path: " + errorFlagCount, obj.destination);
                    errorTotalCount = errorTotalCount + errorFlagCount;
                    errorFlagCount = 0;
                }

                if (directoryNotCreatedCount > 0)
                {
                    write_to_error_file("------ Unable to create directory: " + directoryNotCreatedCount, obj.destination);
                    errorTotalCount = errorTotalCount + directoryNotCreatedCount;
                    directoryNotCreatedCount = 0;

                }

                if (accessDeniedCount > 0)
                {

                    write_to_error_file("------ Access to the path was denied: " + accessDeniedCount, obj.destination);
                    errorTotalCount = errorTotalCount + accessDeniedCount;
                    accessDeniedCount = 0;

                }

                if (pathTooLongCount > 0)
                {


                    write_to_error_file("------ The path was too long: " + pathTooLongCount, obj.destination);
                    errorTotalCount = errorTotalCount + pathTooLongCount;
                    pathTooLongCount = 0;

                }

                if (otherExceptionCount > 0)
                {

                    write_to_error_file("------ Overflow exceptions: " + otherExceptionCount, obj.destination);
                    errorTotalCount = errorTotalCount + otherExceptionCount;
                    otherExceptionCount = 0;

                }

                if (argumentExceptionCount > 0)
                {

                    write_to_error_file("------ Argument exceptions: " + argumentExceptionCount, obj.destination);
                    errorTotalCount = errorTotalCount + argumentExceptionCount;
                    argumentExceptionCount = 0;

                }

                if (IOExceptionCount > 0)
                {

                    write_to_error_file("------ IO exceptions: " + IOExceptionCount, obj.destination);
                    errorTotalCount = errorTotalCount + IOExceptionCount;
                    IOExceptionCount = 0;

                }





                if ((pFlag + errorTotalCount) != songListA.Length)        //if flag and errors have not added up to total files read, then something wrong happened.  3 cases that I know of:
                {                                                         //  1)  File missing ID3 Tag          errorFlagCount
                    int otherFiles = songListA.Length;                    //  2)  Path too long Exceptions      pathTooLongCount
                    int numOE = otherFiles - (pFlag + errorTotalCount);   //  3)  Access denied Exceptions     accessDeniedCount
                    write_to_error_file("------ Other exceptions: " + numOE, obj.destination);

                    // Worked example: 10 files read, 7 processed, 1 duplicate and 1 access denied
                    // give errorTotalCount 2, so numOE = 10 - 9 = 1 is reported as other. Files
                    // left by cancellation, skipped by a stopped loop or left untouched also land
                    // here.
                    errorTotalCount = errorTotalCount + numOE;
                }

                // The footer with the total is written only when something went wrong.
                if (errorTotalCount > 0)
                {
                    write_to_error_file(" ", obj.destination);
                    write_to_error_file("TOTAL Errors = " + errorTotalCount, obj.destination);
                    write_to_error_file("------------------------------------------------------------------", obj.destination);
                    write_to_error_file(" ", obj.destination);
                }









            }   //end try

            catch (UnauthorizedAccessException ex)
            {
                // Access and argument errors outside the per-song loop are logged and swallowed,
                // so the run ends as a normal completion.
                write_to_error_file(ex.Message, obj.destination);


            }
            catch (ArgumentException ex)
            {
                write_to_error_file(ex.Message, obj.destination);

            }

            catch (Exception ex)
            {

                // Any other error is logged and rethrown. BackgroundWorker hands it to
                // bw_RunWorkerCompleted as e.Error.
                write_to_error_file(ex.Message, obj.destination);
                throw;
            }
        }



        /// <summary>
        /// Runs on the UI thread after bw_DoWork returns. All three outcomes (cancelled, failed and
        /// finished) restore the same controls and clear obj.doNotRenameFile and
        /// obj.useDestinationOnly. Only the cancelled and failed cases show a message box, because
        /// a finished run already got its summary from bw_DoWork.
        /// </summary>
        private void bw_RunWorkerCompleted(
         object sender, RunWorkerCompletedEventArgs e)
        {

            // Cancelled is checked first; it is true when bw_DoWork set e.Cancel.
            if (e.Cancelled)
            {
                MessageBox.Show("Process has been cancelled.", "MusicZen");

                cancel_bttn.Visibility = Visibility.Hidden;
                progressBar1.Visibility = Visibility.Hidden;
                status_label.Visibility = Visibility.Hidden;

                sourceFolder_txtbox.IsEnabled = true;
                destinationFolder_txtbox.IsEnabled = true;
                change_button.IsEnabled = true;
                moved_radia.IsEnabled = true;
                copied_radia.IsEnabled = true;
                browse_bttn1.IsEnabled = true;
                browse_bttn2.IsEnabled = true;

                process_bttn.Visibility = Visibility.Visible;

                // Resets the colour that bw_ProgressChanged may have left as orange-red or
                // honeydew.
                progressBar1.Foreground = Brushes.ForestGreen;
                dropLabel4.IsEnabled = true;
                dropLabel3.IsEnabled = true;
                dropLabel2.IsEnabled = true;
                dropLabel1.IsEnabled = true;
                 editUndo_button.IsEnabled = true;
                 
                fileEdit_dropLabel5.IsEnabled = true;
                fileEdit_dropLabel4.IsEnabled = true;
                fileEdit_dropLabel3.IsEnabled = true;
                fileEdit_dropLabel2.IsEnabled = true;
                fileEdit_dropLabel1.IsEnabled = true;
                separator_comboBox.IsEnabled = true;

                // Cleared so labelsHaveContent starts the next run from unset flags. Otherwise
                // checkFolderLabels and checkFileLabels would keep returning the marker values.
                obj.doNotRenameFile = null;
                obj.useDestinationOnly = null;

            }
            else if (e.Error != null)
            {
                MessageBox.Show("Opps! there was an error: " + e.Error.Message, "MusicZen");

                cancel_bttn.Visibility = Visibility.Hidden;
                progressBar1.Visibility = Visibility.Hidden;
                status_label.Visibility = Visibility.Hidden;

                sourceFolder_txtbox.IsEnabled = true;
                destinationFolder_txtbox.IsEnabled = true;
                change_button.IsEnabled = true;
                moved_radia.IsEnabled = true;
                copied_radia.IsEnabled = true;
                browse_bttn1.IsEnabled = true;
                browse_bttn2.IsEnabled = true;

                process_bttn.Visibility = Visibility.Visible;

                progressBar1.Foreground = Brushes.ForestGreen;
                dropLabel4.IsEnabled = true;
                dropLabel3.IsEnabled = true;
                dropLabel2.IsEnabled = true;
                dropLabel1.IsEnabled = true;
                 editUndo_button.IsEnabled = true;
                 
                fileEdit_dropLabel5.IsEnabled = true;
                fileEdit_dropLabel4.IsEnabled = true;
                fileEdit_dropLabel3.IsEnabled = true;
                fileEdit_dropLabel2.IsEnabled = true;
                fileEdit_dropLabel1.IsEnabled = true;
                separator_comboBox.IsEnabled = true;

                obj.doNotRenameFile = null;
                obj.useDestinationOnly = null;
            }
            else
            {
                cancel_bttn.Visibility = Visibility.Hidden;
                progressBar1.Visibility = Visibility.Hidden;
                status_label.Visibility = Visibility.Hidden;

                sourceFolder_txtbox.IsEnabled = true;
                destinationFolder_txtbox.IsEnabled = true;
                change_button.IsEnabled = true;
                moved_radia.IsEnabled = true;
                copied_radia.IsEnabled = true;
                browse_bttn1.IsEnabled = true;
                browse_bttn2.IsEnabled = true;

                process_bttn.Visibility = Visibility.Visible;

                progressBar1.Foreground = Brushes.ForestGreen;
                dropLabel4.IsEnabled = true;
                dropLabel3.IsEnabled = true;
                dropLabel2.IsEnabled = true;
                dropLabel1.IsEnabled = true;
               editUndo_button.IsEnabled = true;
               
                fileEdit_dropLabel5.IsEnabled = true;
                fileEdit_dropLabel4.IsEnabled = true;
                fileEdit_dropLabel3.IsEnabled = true;
                fileEdit_dropLabel2.IsEnabled = true;
                fileEdit_dropLabel1.IsEnabled = true;
                separator_comboBox.IsEnabled = true;

                obj.doNotRenameFile = null;
                obj.useDestinationOnly = null;
            }
        }



        /// <summary>
        /// Runs on the UI thread for every ReportProgress call, and UserState carries the status
        /// text. Percentage 0 shows an indeterminate honeydew bar. A "Cancelled!" status stops the
        /// bar in orange-red without changing its value. Any other value sets the bar in green.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            status_label.Content = e.UserState;

            if (e.ProgressPercentage == 0)
            {
                progressBar1.Foreground = Brushes.Honeydew;
                progressBar1.IsIndeterminate = true;
            }
            else
            {
                // The status text is compared as a string, so it must match the text that
                // bw_DoWork sends exactly.
                if (e.UserState.ToString() == "Cancelled!")
                {
                    progressBar1.IsIndeterminate = false;
                    progressBar1.Foreground = Brushes.OrangeRed;
                }
                else
                {
                    progressBar1.IsIndeterminate = false;
                    progressBar1.Foreground = Brushes.ForestGreen;
                    // The value is set only on the green path, so a "Cancelled!" report keeps the
                    // bar at the last percentage reached.
                    this.progressBar1.Value = e.ProgressPercentage;
                }
            }
        }




        /// <summary>
        /// Only requests cancellation. bw_DoWork sees CancellationPending before the next file and
        /// stops, and then bw_RunWorkerCompleted restores the form.
        /// </summary>
        private void cancel_bttn_Click(object sender, RoutedEventArgs e)
        {

            // True here because the constructor sets it. The guard avoids the
            // InvalidOperationException that CancelAsync throws when the flag is false.
            if (bw.WorkerSupportsCancellation)
            {

                bw.CancelAsync();

            }

        }
        



        //get source folder
        private string GetSourceFolder()
        {
            // Raw text, which may still be the prompt "Source Folder"; pathOK checks for that
            // text.
            return sourceFolder_txtbox.Text;
        }



        //get destination
        private string GetDestFolder()
        {
            // Raw text, which may still be the prompt "Destination Folder"; pathOK checks for that
            // text.
            return destinationFolder_txtbox.Text;
        }







        /// <summary>
        /// Lets the user pick the source folder. Cancelling the dialog puts back the prompt text,
        /// which pathOK treats as no selection.
        /// </summary>
        private void browse_bttn1_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms folder dialog, reached through the Form alias, because WPF has no
            // folder picker of its own.
            Form.FolderBrowserDialog fb = new Form.FolderBrowserDialog();

            Form.DialogResult res = fb.ShowDialog();

            if (res == Form.DialogResult.OK)
            {

                //set source txt to source path
                sourceFolder_txtbox.Text = fb.SelectedPath;

            }
            else if (res == Form.DialogResult.Cancel)
            {
                // The prompt text that pathOK recognises as an empty choice.
                sourceFolder_txtbox.Text = "Source Folder";

            }

        }




        /// <summary>
        /// Same as browse_bttn1_Click, for the destination folder and its prompt text.
        /// </summary>
        private void browse_bttn2_Click(object sender, RoutedEventArgs e)
        {
            Form.FolderBrowserDialog fb = new Form.FolderBrowserDialog();
            Form.DialogResult res = fb.ShowDialog();

            if (res == Form.DialogResult.OK)
            {

                //set destination txt to destination path
                destinationFolder_txtbox.Text = fb.SelectedPath;

            }
            else if (res == Form.DialogResult.Cancel)
            {
                destinationFolder_txtbox.Text = "Destination Folder";

            }

        }




        /// <summary>
        /// Builds the destination folder for the basic layouts. nBox is the layout code "0" to "8"
        /// from the arrow buttons. sflag receives the same code so CreateFileName can choose the
        /// matching name pattern. Example: code "2" with destination D:\Music, artist Band, year
        /// 1999 and album Live gives D:\Music\Band\1999\Live. An unknown code returns an empty
        /// string, which bw_DoWork logs as a path failure.
        /// </summary>
        private string CreateNewSongPath(string artist, string albumArtist, string album, string year, string genre, string s, string destination, ref string sflag, string nBox)
        {
            string songP;
            switch (nBox)
            {
                case "0":
                    songP = destination + "\\" + artist + "\\" + album;
                    sflag = "0";
                    break;
                case "1":
                    songP = destination + "\\" + artist + "\\" + year;
                    sflag = "1";
                    break;
                case "2":
                    songP = destination + "\\" + artist + "\\" + year + "\\" + album;
                    sflag = "2";
                    break;
                case "3":
                    songP = destination + "\\" + artist;
                    sflag = "3";
                    break;
                case "4":
                    songP = destination + "\\" + album;
                    sflag = "4";
                    break;
                case "5":
                    songP = destination + "\\" + year + "\\" + album;
                    sflag = "5";
                    break;
                case "6":
                    songP = destination + "\\" + year;
                    sflag = "6";
                    break;
                case "7":
                    songP = destination + "\\" + genre + "\\" + artist + "\\" + album;
                    sflag = "7";
                    break;
                case "8":
                    songP = destination + "\\" + genre + "\\" + year;
                    sflag = "8";
                    break;
                default:
                    songP = "";
                    string fromFail = "Destination Path could not be created for this song:    " + s;
                    break;

            }

            return songP;

        }


        /// <summary>
        /// Builds the full target file path for the basic layouts. The track number is normalised
        /// and the title cleaned first. flagger, set by CreateNewSongPath, picks a pattern that
        /// adds the tag values the folder layout left out. Example: flagger "6" (folders
        /// destination\Year) with artist Band, album Live, track "7" and title Intro gives
        /// ...\1999\Band_ Live_ 07 - Intro.mp3.
        /// </summary>
        private string CreateFileName(string tNumber, string artistN, string albumArtist, string albumN, string sTitle, string nSongPath, string flagger, string fileName, string s, string source, string destination)
        {
            string fromCreate = "fromFileName";
            string fileName2;


            CheckTrackNumber(ref tNumber, s, source, destination);
            CheckTitle(ref sTitle, fileName, s, source, destination);



            // CheckTrackNumber clears the value only when neither of its first two characters is a
            // digit. A missing tag becomes "Unknown Track#" and still passes this test.
            if (!string.IsNullOrEmpty(tNumber))
            {
                switch (flagger)
                {
                    case "0":
                        // Layouts whose folders already hold both artist and album (0, 2 and 7)
                        // need only track and title in the name.
                        fileName2 = nSongPath + "\\" + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "1":
                        // Layouts 1 and 3 have an artist folder but no album folder, so the album
                        // leads the name.
                        fileName2 = nSongPath + "\\" + albumN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "2":
                        fileName2 = nSongPath + "\\" + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "3":
                        fileName2 = nSongPath + "\\" + albumN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "4":
                        // Layouts 4 and 5 have an album folder but no artist folder, so the artist
                        // leads the name.
                        fileName2 = nSongPath + "\\" + artistN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "5":
                        fileName2 = nSongPath + "\\" + artistN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "6":
                        // Layouts 6 and 8 have neither an artist nor an album folder, so both go
                        // into the name.
                        fileName2 = nSongPath + "\\" + artistN + "_ " + albumN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "7":
                        fileName2 = nSongPath + "\\" + tNumber + " - " + sTitle + ".mp3";
                        break;
                    case "8":
                        fileName2 = nSongPath + "\\" + artistN + "_ " + albumN + "_ " + tNumber + " - " + sTitle + ".mp3";
                        break;
                    default:
                        // An unknown flagger value returns an empty name, which bw_DoWork logs.
                        fileName2 = "";
                        break;
                }

                return fileName2;
            }
            else
            {

                // Reached when CheckTrackNumber found no digit in the first two characters and
                // cleared the value.
                fromCreate = "Song is missing the Track Number or the tag could not be identified:    " + s;
                write_to_error_file(fromCreate, destination);
                fileName2 = "";
                return fileName2;

            }

        }


        //check for a full disk (ERROR_HANDLE_DISK_FULL, ERROR_DISK_FULL)
        private bool isDiskFull(Exception ex)
        {

            // An HRESULT made from a Win32 error carries that error in its low 16 bits. The mask
            // (1 << 16) - 1 = 0xFFFF extracts it for comparison with the two disk-full codes.
            long hr = Marshal.GetHRForException(ex) & ((1 << 16) - 1);
            return hr == 39 || hr == 112;

        }



        //check for existing file
        private bool FileExist(string path)
        {

            return System.IO.File.Exists(path);

        }



        //write errors to file
        private void write_to_error_file(string fromError, string destination)
        {

            // Every log line goes to Info.txt in the given folder. A missing file is created with
            // a report banner first. A file last written before today gets a new banner, so each
            // day's runs start a new section. Otherwise the line is just appended, and AppendText
            // creates the file when needed. Only DirectoryNotFoundException is caught and shown;
            // other write errors propagate to the caller.
            try
            {
                if (!FileExist(destination + "\\Info.txt"))
                {

                    using (StreamWriter createInfoFile = System.IO.File.AppendText(destination + "\\Info.txt"))
                    {
                   
                        createInfoFile.WriteLine("**********************************");
                        createInfoFile.WriteLine("*  MusicZEN - mp3 File Organizer *");
                        createInfoFile.WriteLine("**********************************");
                        createInfoFile.WriteLine(" ");
                        createInfoFile.WriteLine(" ");
                        createInfoFile.WriteLine(" MP3 FILE MOVE/COPY REPORT");
                        createInfoFile.WriteLine("==================================================================");
                        createInfoFile.WriteLine(" ");
                        createInfoFile.WriteLine(fromError);
                        createInfoFile.Close();
                    }

                }
                else if (FileExist(destination + "\\Info.txt"))
                {

                    DateTime lastWrite = System.IO.File.GetLastWriteTime(destination + "\\Info.txt");

                    // DateTime.Today is midnight of the current day, so any write from an earlier
                    // day counts as old.
                    if (lastWrite < DateTime.Today)
                    {
                        using (StreamWriter appendFile = System.IO.File.AppendText(destination + "\\Info.txt"))
                        {
                            appendFile.WriteLine(" ");
                            appendFile.WriteLine("**********************************");
                            appendFile.WriteLine("*  MusicZEN - mp3 File Organizer *");
                            appendFile.WriteLine("**********************************");
                            appendFile.WriteLine(" ");
                            appendFile.WriteLine(" ");
                            appendFile.WriteLine(" MP3 FILE MOVE/COPY REPORT");
                            appendFile.WriteLine("==================================================================");
                            appendFile.WriteLine(" ");
                            appendFile.WriteLine(fromError);
                            appendFile.Close();
                        }

                    }
                    else
                    {
                        using (StreamWriter appendFile = System.IO.File.AppendText(destination + "\\Info.txt"))
                        {
                            appendFile.WriteLine(fromError);
                            appendFile.Close();
                        }
                    }


                }

            }
            catch (DirectoryNotFoundException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Normalises a track tag, passed by ref, to two digits where it can. "7" becomes "07";
        /// "12" stays as it is; "7/12" becomes "07"; "12/14" becomes "12"; "A5" becomes "05" from
        /// its second character. "AB" becomes an empty string and is logged. An empty tag becomes
        /// "Unknown Track#" and is logged. A single non-digit such as "A" matches no case and is
        /// kept.
        /// </summary>
        private void CheckTrackNumber(ref string trackN, string s, string source, string destination)
        {
            string numCheck = @"^\d{1}$";
            string numCheck2 = @"^\d{2}$";

            if (Regex.IsMatch(trackN, numCheck))
            {

                // Pads the single digit that the pattern matched.
                trackN = "0" + trackN[0].ToString();

            }
            // Runs after the padding above. A padded "07" no longer matches the one-digit pattern
            // but matches the two-digit one, so it is left alone.
            if (!Regex.IsMatch(trackN, numCheck))
            {
                if (!Regex.IsMatch(trackN, numCheck2))
                {
                    //check for missing track number
                    if (string.IsNullOrEmpty(trackN))
                    {
                        // The fallback text keeps the file processable, since CreateFileName
                        // accepts any non-empty track.
                        trackN = "Unknown Track#";
                        string fromFail = "Song is missing the Track Number tag:    " + s;
                        write_to_error_file(fromFail, destination);


                    }
                    else
                    {
                        // Only the first two characters are examined, so a longer number such as
                        // "123" becomes "12".
                        if (trackN.Length >= 2)
                        {

                            if (Char.IsDigit(trackN[0]) && Char.IsDigit(trackN[1]))
                            {
                                trackN = trackN[0].ToString() + trackN[1].ToString();
                            }
                            else if (Char.IsDigit(trackN[0]))
                            {

                                trackN = "0" + trackN[0].ToString();

                            }
                            else if (Char.IsDigit(trackN[1]))
                            {

                                trackN = "0" + trackN[1].ToString();
                            }
                            else
                            {

                                // An empty value makes CreateFileName log the song once more and
                                // return no name.
                                trackN = "";
                                string fromFail = "Could not read Track Number tag from this song:    " + s;
                                write_to_error_file(fromFail, destination);

                            }
                        }



                    }
                }
            }
        }



        /// <summary>
        /// Fills an empty title with "Unknown Title" and logs it; otherwise it strips the
        /// characters that a file name cannot hold. The title is passed by ref, so callers get the
        /// cleaned value.
        /// </summary>
        private void CheckTitle(ref string title, string fileN, string s, string source, string destination)
        {

            if (string.IsNullOrEmpty(title))
            {
                title = "Unknown Title";
                string fromFail = "Song is missing the Title tag:    " + s;
                write_to_error_file(fromFail, destination);

            }
            else
            {

                fileNameCleanUp(ref title);
            }

        }



        /// <summary>
        /// Puts a space in place of each listed character in a full path. Unlike fileNameCleanUp it
        /// leaves the backslash and colon alone, because the path needs them for its drive and
        /// separators.
        /// </summary>
        private void CleanInput(ref string strIn)
        {
            //Replace invalid characters with empty strings.
            string[] invalidChars = { " ś ", "\"", "*", "|", "/", "?", "<", ">" };


            foreach (string s1 in invalidChars)
            {
                if (strIn.Contains(s1))
                {
                    strIn = strIn.Replace(s1, " ");
                }
            }

        }



        /// <summary>
        /// Deletes empty subfolders below startLocation, depth first, so a chain of folders that
        /// held only emptied folders disappears from the bottom up. A folder is deleted only if it
        /// has no files at all, hidden ones included, and no subfolders left. startLocation itself
        /// is never deleted. An error on one folder is logged to destination, and the scan
        /// continues with that folder's siblings.
        /// </summary>
        private void processEmptyDirectory(string startLocation, string destination = "C:\\")
        {
            foreach (var directory in Directory.GetDirectories(startLocation))
            {
                try
                {
                    // Recursing before the checks lets a parent see its children already removed.
                    processEmptyDirectory(directory, destination);

                    var dirInfo = new DirectoryInfo(directory);
                    var dirFiles = dirInfo.GetFiles();
                    var binFiles = from f in dirFiles
                                   select f;

                    var displayFiles = from h in binFiles
                                       where (h.Attributes & FileAttributes.Hidden) == 0
                                       select h;

                    var visibleFiles = 0;
                    foreach (var file in displayFiles)
                    {
                        visibleFiles = 1;
                    }

                    // dirFiles.Length == 0 already implies no visible files, so any file, hidden
                    // or not, keeps the folder.
                    if (visibleFiles == 0 && dirFiles.Length == 0)
                    {
                        if (Directory.GetDirectories(directory).Length == 0)
                        {
                            // Attributes are reset to Normal first so a read-only flag does not
                            // block the delete. With recursive set to false, Delete removes only
                            // an empty folder.
                            dirInfo.Attributes = FileAttributes.Normal;
                            Directory.Delete(directory, false);
                        }
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    write_to_error_file(ex.Message, destination);
                }
                catch (Exception ex)
                {
                    write_to_error_file(ex.Message, destination);
                }
            }

        }



        private DateTime getTime()
        {
            return DateTime.Now;

        }



        /// <summary>
        /// Switches to advanced mode. It shows the drag-and-drop canvas and sets numberBox1 to "1",
        /// which process_bttn_Click and bw_DoWork read to choose the tag-slot branch.
        /// </summary>
        private void change_button_Click(object sender, RoutedEventArgs e)
        {
            basic_options_canvas.Visibility = Visibility.Hidden;
            advanced_options_canvas.Visibility = Visibility.Visible;
            numberBox1.Content = "1";

        }



        /// <summary>
        /// Collects, depth first, the full paths of all *.mp3 files under path. files is both
        /// filled in place and returned. A folder's files are added before its subfolders are
        /// visited. A failure in one folder, such as access denied, is logged to destination and
        /// skips the rest of that folder's listing, while files found elsewhere are kept.
        /// </summary>
        private List<string> listSongs(string path, List<string> files, string destination = "C:\\")
        {
            string extension = @"*.mp3";    //this extension can be changed to any standard format (.pdf, .doc, .exe, etc

            //this loop builds the list of files in the directory indicated in Source Folder
            try
            {
                // GetFiles searches only this folder, and the recursion below visits each
                // subfolder in its own call. One unreadable folder therefore does not abort the
                // whole scan, as it would with a single AllDirectories search.
                Directory.GetFiles(path, extension)
                   .ToList()
                   .ForEach(s =>
                   {
                        files.Add(s);
                   });
                Directory.GetDirectories(path)
                  .ToList()
                  .ForEach(s => listSongs(s, files, destination));

            }
            catch (UnauthorizedAccessException ex)
            {
                write_to_error_file(ex.Message, destination);
            }
            catch (Exception ex)
            {
                write_to_error_file(ex.Message, destination);
            }

            return files;

        }



        /// <summary>
        /// Checks the two folders before a run. When both exist, the C: drive prompts in checkForC
        /// decide. Otherwise the first problem found is reported: an empty source or the source
        /// prompt text, then an empty destination or the destination prompt text, then a folder
        /// that does not exist. The prompt text is put back in the box for the next check.
        /// </summary>
        private bool pathOK(string source, string destination)
        {

            // test for non-existing paths
            if ((Directory.Exists(source)) && (Directory.Exists(destination)))
            {
                //test for c:\
                if (checkForC(source, destination))
                {

                    return true;

                }
                else
                {
                    return false;

                }


            }
            else
            {
                if ((string.IsNullOrEmpty(source)) || (source == "Source Folder"))
                {
                    MessageBox.Show("Select Source Folder.", "MusicZen");
                    sourceFolder_txtbox.Text = "Source Folder";

                    return false;
                }
                else if ((string.IsNullOrEmpty(destination)) || (destination == "Destination Folder"))
                {
                    MessageBox.Show("Select Destination Folder.", "MusicZen");

                    destinationFolder_txtbox.Text = "Destination Folder";

                    return false;
                }
                else

                {
                    MessageBox.Show("Please select a valid directory.", "MusicZen");


                    return false;
                }


            }
        }


        /// <summary>
        /// Asks for confirmation when the C: drive root, written "c:\", "c:/" or "c:" in any letter
        /// case, is the source, the destination or both. It returns true to go on. With both on C:,
        /// the user must answer OK to the source prompt and then Yes to the destination prompt;
        /// refusing either returns false.
        /// </summary>
        private bool checkForC(string source, string destination)
        {


            if (source.ToLower() == "c:\\" || source.ToLower() == "c:/" || source.ToLower() == "c:")
            {
                // The WinForms MessageBox supplies the OK/Cancel and Yes/No buttons with icons,
                // and its result decides the return value.
                if (Form.MessageBox.Show("I noticed you have selected the C:\\ drive as the source folder, please note that it " +
                        "may take a while to search and sort your music files. " +
                        "Also, some directories may not be accessible. Would you like to proceed?", "Before you continue", Form.MessageBoxButtons.OKCancel,
                        Form.MessageBoxIcon.Question) == Form.DialogResult.OK)
                {
                    if (destination.ToLower() == "c:\\" || destination.ToLower() == "c:/" || destination.ToLower() == "c:")
                    {


                        if (Form.MessageBox.Show("I noticed you have also selected the C:\\ drive as the destination folder. " +
                            "I suggest you select another directory to save your MP3 files. Are you sure you want to continue?",
                            "Before you continue", Form.MessageBoxButtons.YesNo,
                            Form.MessageBoxIcon.Asterisk) == Form.DialogResult.Yes)
                        {
                            return true;

                        }
                        else
                        {
                            return false;

                        }
                    }
                    else
                    {
                        return true;


                    }
                }
                else
                {
                    return false;

                }


            }
            else
            {
                if (destination.ToLower() == "c:\\" || destination.ToLower() == "c:/" || destination.ToLower() == "c:")
                {


                    if (Form.MessageBox.Show("I noticed you have selected the C:\\ drive as the destination folder. " +
                        "I suggest you select another directory to save your MP3 files. Continue anyway?",
                        "Before you continue", Form.MessageBoxButtons.YesNo,
                        Form.MessageBoxIcon.Asterisk) == Form.DialogResult.Yes)
                    {
                        return true;
                        
                    }
                    else
                    {
                        return false;
                        
                    }
                }
                else
                {
                    return true;
                    


                }

            }
        }



        private void progressBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
        //https://stackoverflow.com/questions/2031824/what-is-the-best-way-to-check-for-internet-connectivity-using-net
        public static bool CheckForInternetConnection()
        {
            // Counts the machine as online when a stream can be opened from a fixed web address.
            // Any exception returns false. OpenRead is synchronous, so the calling thread waits
            // until the request ends.
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead("http://maker-site.example"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts a copy drag carrying the TextBlock's text, which dropLabels_DragEnter and
        /// dropLabels_Drop accept as string data. The LeftButton check stops plain mouse movement
        /// from starting a drag.
        /// </summary>
        private void testDrag_MouseMove(object sender, MouseEventArgs e)
        {
            var textblock = sender as TextBlock;
            if (textblock != null && e.LeftButton == MouseButtonState.Pressed)
                DragDrop.DoDragDrop(textblock, textblock.Text, DragDropEffects.Copy);
        }

        /// <summary>
        /// Steps the basic layout code in numberBox forward from 0 to 8 and then back to 0. Each
        /// step updates the folder labels, arrows and sample file name to match the layouts that
        /// CreateNewSongPath and CreateFileName implement; code 1, for example, shows Artists,
        /// Years and "Album__ Track# - Title.mp3". Each case changes only what differs from the
        /// previous layout, so it relies on the visible state matching the current code.
        /// </summary>
        private void rightArrow_button_Click(object sender, RoutedEventArgs e)
        {
            string s = this.numberBox.Content.ToString();


            switch (s)
            {
                case "0":

                    this.label2.Content = "Years";

                    this.fileName_label.Content = "Album__ Track# - Title.mp3";

                    this.numberBox.Content = "1";

                    break;
                case "1":

                    this.label3.Content = "Albums";

                    this.label3.Visibility = Visibility.Visible;

                    this.arrow2.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "2";

                    break;
                case "2":

                    this.label2.Content = "Artists";

                    this.label1.Visibility = Visibility.Hidden;
                    this.label3.Visibility = Visibility.Hidden;

                    this.arrow1.Visibility = Visibility.Hidden;
                    this.arrow2.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Album__ Track# - Title.mp3";

                    this.numberBox.Content = "3";

                    break;
                case "3":

                    this.label2.Content = "Albums";

                    this.fileName_label.Content = "Artist__ Track# - Title.mp3";

                    this.numberBox.Content = "4";

                    break;
                case "4":

                    this.label1.Content = "Years";

                    this.label2.Content = "Albums";

                    this.label1.Visibility = Visibility.Visible;

                    this.arrow1.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Artist__ Track# - Title.mp3";

                    this.numberBox.Content = "5";

                    break;
                case "5":

                    this.label2.Content = "Years";

                    this.label1.Visibility = Visibility.Hidden;

                    this.arrow1.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Artist__ Album__ Track# - Title.mp3";

                    this.numberBox.Content = "6";

                    break;
                case "6":

                    this.label1.Content = "Genres";

                    this.label2.Content = "Artists";

                    this.label3.Content = "Albums";

                    this.label1.Visibility = Visibility.Visible;
                    this.label3.Visibility = Visibility.Visible;

                    this.arrow1.Visibility = Visibility.Visible;
                    this.arrow2.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "7";

                    break;
                case "7":

                    this.label2.Content = "Years";

                    this.label3.Visibility = Visibility.Hidden;

                    this.arrow2.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Artist__ Album__ Track# - Title.mp3";

                    this.numberBox.Content = "8";

                    break;
                case "8":

                    this.label1.Content = "Artists";

                    this.label2.Content = "Albums";

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "0";

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Steps the layout code backward, from 0 to 8 and then down, mirroring
        /// rightArrow_button_Click. Each case sets the labels of the target layout that differ from
        /// the current one.
        /// </summary>
        private void leftArrow_button_Click(object sender, RoutedEventArgs e)
        {
            string s = this.numberBox.Content.ToString();


            switch (s)
            {
                case "0":

                    this.label1.Content = "Genres";

                    this.label2.Content = "Years";

                    this.fileName_label.Content = "Artist__ Album__ Track# - Title.mp3";

                    this.numberBox.Content = "8";

                    break;
                case "1":

                    this.label1.Content = "Artists";

                    this.label2.Content = "Albums";

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "0";

                    break;
                case "2":

                    this.label1.Content = "Artists";

                    this.label2.Content = "Years";

                    this.label3.Visibility = Visibility.Hidden;

                    this.arrow2.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Album__ Track# - Title.mp3";

                    this.numberBox.Content = "1";

                    break;
                case "3":

                    this.label1.Content = "Artists";

                    this.label2.Content = "Years";

                    this.label3.Content = "Albums";

                    this.label1.Visibility = Visibility.Visible;
                    this.label3.Visibility = Visibility.Visible;

                    this.arrow1.Visibility = Visibility.Visible;
                    this.arrow2.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "2";

                    break;
                case "4":

                    this.label2.Content = "Artists";


                    this.fileName_label.Content = "Album__ Track# - Title.mp3";

                    this.numberBox.Content = "3";

                    break;
                case "5":

                    this.label1.Visibility = Visibility.Hidden;

                    this.arrow1.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Artist__ Track# - Title.mp3";

                    this.numberBox.Content = "4";

                    break;
                case "6":

                    this.label1.Content = "Years";

                    this.label2.Content = "Albums";

                    this.label1.Visibility = Visibility.Visible;

                    this.arrow1.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Artist__ Track# - Title.mp3";

                    this.numberBox.Content = "5";

                    break;
                case "7":

                    this.label2.Content = "Years";

                    this.label1.Visibility = Visibility.Hidden;
                    this.label3.Visibility = Visibility.Hidden;

                    this.arrow1.Visibility = Visibility.Hidden;
                    this.arrow2.Visibility = Visibility.Hidden;

                    this.fileName_label.Content = "Artist__ Album__ Track# - Title.mp3";

                    this.numberBox.Content = "6";

                    break;
                case "8":

                    this.label1.Content = "Genres";

                    this.label2.Content = "Artists";

                    this.label3.Content = "Albums";

                    this.label3.Visibility = Visibility.Visible;

                    this.arrow2.Visibility = Visibility.Visible;

                    this.fileName_label.Content = "Track# - Title.mp3";

                    this.numberBox.Content = "7";

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Leaves advanced mode. It restores the basic canvas at layout 0 (Artists, Albums, "Track#
        /// - Title.mp3") and sets numberBox1 to "0" so the next run takes the basic branch. The
        /// drop labels keep their contents.
        /// </summary>
        private void editUndo_button_Click(object sender, RoutedEventArgs e)
        {

            label1.Visibility = Visibility.Visible;
            label2.Visibility = Visibility.Visible;

            label3.Visibility = Visibility.Hidden;
            label4.Visibility = Visibility.Hidden;

            arrow1.Visibility = Visibility.Visible;
            arrow2.Visibility = Visibility.Hidden;
            arrow3.Visibility = Visibility.Hidden;

            advanced_options_canvas.Visibility = Visibility.Hidden;
            basic_options_canvas.Visibility = Visibility.Visible;



            label1.Content = "Artists";

            label2.Content = "Albums";

            fileName_label.Content = "Track# - Title.mp3";

            numberBox.Content = "0";

            numberBox1.Content = "0";
        }

        /// <summary>
        /// The same drag start as testDrag_MouseMove, wired to mouse-down on the tag TextBlocks.
        /// </summary>
        private void tagsDrop_MouseDown(object sender, MouseButtonEventArgs e)
        {

            var labels = sender as TextBlock;
            if (labels != null && e.LeftButton == MouseButtonState.Pressed)

                DragDrop.DoDragDrop(labels, labels.Text, DragDropEffects.Copy);



        }

        /// <summary>
        /// Takes a dropped tag name as the label's content. The path builders act only on exact
        /// names: "Artist", "Album", "Year" and "Genre", plus "Track" and "Title" for file names.
        /// Any other text is skipped when paths are built. A non-empty tag gets the highlight
        /// brush.
        /// </summary>
        private void dropLabels_Drop(object sender, DragEventArgs e)
        {
            var droplabel = sender as Label;
            if (droplabel != null && e.Data.GetDataPresent(Form.DataFormats.StringFormat))
            {
                string tagDraggedOff = (string)e.Data.GetData(Form.DataFormats.StringFormat);
                droplabel.Content = tagDraggedOff;


                BrushConverter brushConverter = new BrushConverter();

                if (!(string.IsNullOrEmpty(tagDraggedOff)))
                {
                    // Highlight brush that marks a filled slot.
                    Brush background = (Brush)brushConverter.ConvertFromString("#FFCAE4BB");
                    droplabel.Background = background;
                }
                else
                {
                    // An alpha of 00 makes this brush fully transparent, so an empty slot shows no
                    // highlight.
                    Brush background = (Brush)brushConverter.ConvertFromString("#00FFFFFF");
                    droplabel.Background = background;
                }

            }
        }

        /// <summary>
        /// Lets a filled slot be dragged to another slot as a move. If a target accepted the drop,
        /// this slot is emptied and its highlight removed, so a tag sits in one slot at a time. A
        /// drop outside any target returns None and leaves the slot as it was.
        /// </summary>
        private void dropLabels_MouseDown(object sender, MouseButtonEventArgs e)
        {

            BrushConverter brushConverter = new BrushConverter();

            var droplabel = sender as Label;
            if (droplabel != null && e.LeftButton == MouseButtonState.Pressed)
            {



                // DoDragDrop blocks until the drag ends and returns the effect that the target
                // accepted.
                var res = DragDrop.DoDragDrop(droplabel, droplabel.Content, DragDropEffects.Move);
                if (res != DragDropEffects.None)
                {
                    Brush background = (Brush)brushConverter.ConvertFromString("#00FFFFFF");
                    droplabel.Background = background;
                    droplabel.Content = "";

                }

            }
        }

        /// <summary>
        /// Previews a drag over a slot by showing the dragged text and the highlight. The slot's
        /// old background and content are saved first in the shared fields for
        /// dropLabels_DragLeave. The content is saved through ToString, so the label's Content must
        /// not be null.
        /// </summary>
        private void dropLabels_DragEnter(object sender, DragEventArgs e)
        {
            var dropLabel = sender as Label;
            if (dropLabel != null)
            {
                _previousBackgroundColor = dropLabel.Background;
                _content = dropLabel.Content.ToString();


                if (e.Data.GetDataPresent(Form.DataFormats.StringFormat))
                {
                    string txt = (string)e.Data.GetData(Form.DataFormats.StringFormat);
                    dropLabel.Content = txt;

                    if (!(string.IsNullOrEmpty(txt)))
                    {
                        BrushConverter brushConverter = new BrushConverter();
                        Brush background = (Brush)brushConverter.ConvertFromString("#FFCAE4BB");
                        dropLabel.Background = background;
                    }
                }
            }

        }
        //This resets highlight on labels when done
        private void dropLabels_DragLeave(object sender, DragEventArgs e)
        {
            var dropLabel = sender as Label;
            if (dropLabel != null)
            {
                // Restores the state saved by dropLabels_DragEnter, so passing over a slot without
                // dropping leaves it unchanged.
                dropLabel.Background = _previousBackgroundColor;
                dropLabel.Content = _content;
            }

        }
        /// <summary>
        /// Turns a TCON genre into a name safe for folders. A value that is empty after trimming
        /// becomes "Unknown Genre" and is logged. A value starting with a number in parentheses is
        /// looked up in the ID3v1 genre list, but only an exact match such as "(17)" becomes a name
        /// ("Rock"). "(17)Rock", or a number past 148 such as "(200)", is kept as text. Any
        /// exception inside the try yields "Unknown Genre" and a log line.
        /// </summary>
        private string getGenre(string genre, string song)
        {//"(*)"
            string genere = genre.Trim();

            try
            {
                // Matches only at the start, so "(52)" and "(52)Electronic" both pass while
                // "Electronic" does not.
                bool numericGenre = Regex.IsMatch(genere, @"^[(]\d+[)]");


                if (string.IsNullOrEmpty(genere))
                {
                    genere = "Unknown Genre";
                    write_to_error_file("Song is missing the Genre tag:    " + song, obj.destination);


                }
                else if (numericGenre)
                {

                    switch (genere)
                    {



                        // Case labels must equal the trimmed value exactly, parentheses included.
                        case "(0)":
                            genere = "Blues";

                            break;

                        case "(1)":
                            genere = "Classic Rock";

                            break;

                        case "(2)":
                            genere = "Country";

                            break;

                        case "(3)":
                            genere = "Dance";

                            break;

                        case "(4)":
                            genere = "Disco";

                            break;

                        case "(5)":
                            genere = "Funk";

                            break;

                        case "(6)":
                            genere = "Grunge";

                            break;

                        case "(7)":
                            genere = "Hip-Hop";

                            break;

                        case "(8)":
                            genere = "Jazz";

                            break;

                        case "(9)":
                            genere = "Metal";

                            break;

                        case "(10)":
                            genere = "New Age";

                            break;

                        case "(11)":
                            genere = "Oldies";

                            break;

                        case "(12)":
                            genere = "Other";

                            break;

                        case "(13)":
                            genere = "Pop";

                            break;

                        case "(14)":
                            genere = "R&B";

                            break;

                        case "(15)":
                            genere = "Rap";

                            break;

                        case "(16)":
                            genere = "Reggae";

                            break;

                        case "(17)":
                            genere = "Rock";

                            break;

                        case "(18)":
                            genere = "Techno";

                            break;

                        case "(19)":
                            genere = "Industrial";

                            break;

                        case "(20)":
                            genere = "Alternative";

                            break;

                        case "(21)":
                            genere = "Ska";

                            break;

                        case "(22)":
                            genere = "Death Metal";

                            break;

                        case "(23)":
                            genere = "Pranks";

                            break;

                        case "(24)":
                            genere = "Soundtrack";

                            break;

                        case "(25)":
                            genere = "Euro-Techno";

                            break;

                        case "(26)":
                            genere = "Ambient";

                            break;

                        case "(27)":
                            genere = "Trip-Hop";

                            break;

                        case "(28)":
                            genere = "Vocal";

                            break;

                        case "(29)":
                            genere = "Jazz+Funk";

                            break;

                        case "(30)":
                            genere = "Fusion";

                            break;

                        case "(31)":
                            genere = "Trance";

                            break;

                        case "(32)":
                            genere = "Classical";

                            break;

                        case "(33)":
                            genere = "Instrumental";

                            break;

                        case "(34)":
                            genere = "Acid";

                            break;

                        case "(35)":
                            genere = "House";

                            break;

                        case "(36)":
                            genere = "Game";

                            break;

                        case "(37)":
                            genere = "Sound Clip";

                            break;

                        case "(38)":
                            genere = "Gospel";

                            break;

                        case "(39)":
                            genere = "Noise";

                            break;

                        case "(40)":
                            genere = "Alternative Rock";

                            break;

                        case "(41)":
                            genere = "Bass";

                            break;

                        case "(42)":
                            genere = "Soul";

                            break;

                        case "(43)":
                            genere = "Punk";

                            break;

                        case "(44)":
                            genere = "Space";

                            break;

                        case "(45)":
                            genere = "Meditative";

                            break;

                        case "(46)":
                            genere = "Instrumental Pop";

                            break;

                        case "(47)":
                            genere = "Instrumental Rock";

                            break;

                        case "(48)":
                            genere = "Ethnic";

                            break;

                        case "(49)":
                            genere = "Gothic";

                            break;

                        case "(50)":
                            genere = "Darkwave";

                            break;

                        case "(51)":
                            genere = "Techno-Industrial";

                            break;

                        case "(52)":
                            genere = "Electronic";

                            break;

                        case "(53)":
                            genere = "Pop-Folk";

                            break;

                        case "(54)":
                            genere = "Eurodance";

                            break;

                        case "(55)":
                            genere = "Dream";

                            break;

                        case "(56)":
                            genere = "Southern Rock";

                            break;

                        case "(57)":
                            genere = "Comedy";

                            break;

                        case "(58)":
                            genere = "Cult";

                            break;

                        case "(59)":
                            genere = "Gangsta Rap";

                            break;

                        case "(60)":
                            genere = "Top 40";

                            break;

                        case "(61)":
                            genere = "Christian Rap";

                            break;

                        case "(62)":
                            genere = "Pop/Funk";

                            break;

                        case "(63)":
                            genere = "Jungle";

                            break;

                        case "(64)":
                            genere = "Native American";

                            break;

                        case "(65)":
                            genere = "Cabaret";

                            break;

                        case "(66)":
                            genere = "New Wave";

                            break;

                        case "(67)":
                            genere = "Psychedelic";

                            break;

                        case "(68)":
                            genere = "Rave";

                            break;

                        case "(69)":
                            genere = "Showtunes";

                            break;

                        case "(70)":
                            genere = "Trailer";

                            break;

                        case "(71)":
                            genere = "Lo-Fi";

                            break;

                        case "(72)":
                            genere = "Tribal";

                            break;

                        case "(73)":
                            genere = "Acid Punk";

                            break;

                        case "(74)":
                            genere = "Acid Jazz";

                            break;

                        case "(75)":
                            genere = "Polka";

                            break;

                        case "(76)":
                            genere = "Retro";

                            break;

                        case "(77)":
                            genere = "Musical";

                            break;

                        case "(78)":
                            genere = "Rock & Roll";

                            break;

                        case "(79)":
                            genere = "Hard Rock";

                            break;

                        case "(80)":
                            genere = "Folk";

                            break;

                        case "(81)":
                            genere = "Folk-Rock";

                            break;

                        case "(82)":
                            genere = "National Folk";

                            break;

                        case "(83)":
                            genere = "Swing";

                            break;

                        case "(84)":
                            genere = "Fast Fusion";

                            break;

                        case "(85)":
                            genere = "Bebob";

                            break;

                        case "(86)":
                            genere = "Latin";

                            break;

                        case "(87)":
                            genere = "Revival";

                            break;

                        case "(88)":
                            genere = "Celtic";

                            break;

                        case "(89)":
                            genere = "Bluegrass";

                            break;

                        case "(90)":
                            genere = "Avantgarde";

                            break;

                        case "(91)":
                            genere = "Gothic Rock";

                            break;

                        case "(92)":
                            genere = "Progressive Rock";

                            break;

                        case "(93)":
                            genere = "Psychedelic Rock";

                            break;

                        case "(94)":
                            genere = "Symphonic Rock";

                            break;

                        case "(95)":
                            genere = "Slow Rock";

                            break;

                        case "(96)":
                            genere = "Big Band";

                            break;

                        case "(97)":
                            genere = "Chorus";

                            break;

                        case "(98)":
                            genere = "Easy Listening";

                            break;

                        case "(99)":
                            genere = "Acoustic";

                            break;

                        case "(100)":
                            genere = "Humour";

                            break;

                        case "(101)":
                            genere = "Speech";

                            break;

                        case "(102)":
                            genere = "Chanson";

                            break;

                        case "(103)":
                            genere = "Opera";

                            break;

                        case "(104)":
                            genere = "Chamber Music";

                            break;

                        case "(105)":
                            genere = "Sonata";

                            break;

                        case "(106)":
                            genere = "Symphony";

                            break;

                        case "(107)":
                            genere = "Booty Bass";

                            break;

                        case "(108)":
                            genere = "Primus";

                            break;

                        case "(109)":
                            genere = "Porn Groove";

                            break;

                        case "(110)":
                            genere = "Satire";

                            break;

                        case "(111)":
                            genere = "Slow Jam";

                            break;

                        case "(112)":
                            genere = "Club";

                            break;

                        case "(113)":
                            genere = "Tango";

                            break;

                        case "(114)":
                            genere = "Samba";

                            break;

                        case "(115)":
                            genere = "Folklore";

                            break;

                        case "(116)":
                            genere = "Ballad";

                            break;

                        case "(117)":
                            genere = "Power Ballad";

                            break;

                        case "(118)":
                            genere = "Rhythmic Soul";

                            break;

                        case "(119)":
                            genere = "Freestyle";

                            break;

                        case "(120)":
                            genere = "Duet";

                            break;

                        case "(121)":
                            genere = "Punk Rock";

                            break;

                        case "(122)":
                            genere = "Drum Solo";

                            break;

                        case "(123)":
                            genere = "A Cappella";

                            break;

                        case "(124)":
                            genere = "Euro-House";

                            break;

                        case "(125)":
                            genere = "Dance Hall";

                            break;

                        case "(126)":
                            genere = "Goa";

                            break;

                        case "(127)":
                            genere = "Drum & Bass";

                            break;

                        case "(128)":
                            genere = "Club-House";

                            break;

                        case "(129)":
                            genere = "Hardcore";

                            break;

                        case "(130)":
                            genere = "Terror";

                            break;

                        case "(131)":
                            genere = "Indie";

                            break;

                        case "(132)":
                            genere = "BritPop";

                            break;

                        case "(133)":
                            genere = "Negerpunk";

                            break;

                        case "(134)":
                            genere = "Polsk Punk";

                            break;

                        case "(135)":
                            genere = "Beat";

                            break;

                        case "(136)":
                            genere = "Christian Gangsta Rap";

                            break;

                        case "(137)":
                            genere = "Heavy Metal";

                            break;

                        case "(138)":
                            genere = "Black Metal";

                            break;

                        case "(139)":
                            genere = "Crossover";

                            break;

                        case "(140)":
                            genere = "Contemporary Christian";

                            break;

                        case "(141)":
                            genere = "Christian Rock";

                            break;

                        case "(142)":
                            genere = "Merengue";

                            break;

                        case "(143)":
                            genere = "Salsa";

                            break;

                        case "(144)":
                            genere = "Thrash Metal";

                            break;

                        case "(145)":
                            genere = "Anime";

                            break;

                        case "(146)":
                            genere = "JPop";

                            break;

                        case "(147)":
                            genere = "Synthpop";

                            break;

                        case "(148)":
                            genere = "Rock/Pop";

                            break;
                    }

                    // Some listed names, such as "Pop/Funk" and "Rock/Pop", contain a slash, so
                    // the looked-up name is cleaned as well and becomes "Pop Funk".
                    fileNameCleanUp(ref genere);
                    return genere;
                }
                // Text genres are only cleaned; "Hip-Hop/Rap", for example, becomes "Hip-Hop Rap".
                fileNameCleanUp(ref genere);
                return genere;
            }
            catch (Exception ex)
            {

                genere = "Unknown Genre";
                write_to_error_file("Song is missing the Genre tag:    " + song, obj.destination);

                return genere;
            }
        }
        /// <summary>
        /// Makes one name segment safe for a file or folder by putting a space in place of each
        /// listed character, backslash and colon included. A tag therefore cannot add path levels
        /// or a drive. Example: "AC/DC: Live" becomes "AC DC  Live".
        /// </summary>
        private void fileNameCleanUp(ref string strIn)
        {

            //Replace invalid characters with empty strings.
            string[] invalidChars = { " ś ", "\"", "*", "|", "/", "?", "<", ">", "\\", ":" };

            foreach (string s1 in invalidChars)
            {
                if (strIn.Contains(s1))
                {
                    strIn = strIn.Replace(s1, " ");
                }
            }

            //a name made only of dots would point to the current or parent folder
            if (strIn.Contains(".") && strIn.Replace(".", "").Trim().Length == 0)
            {
                // Example: ".." becomes "__". A name such as "A.B" keeps its dots, because the
                // test needs nothing but dots and spaces.
                strIn = strIn.Replace(".", "_");
            }

        }
        /// <summary>
        /// Checks the advanced-mode slots copied into obj and records the user's choices for empty
        /// slot sets. With no folder tags and a Yes, useDestinationOnly is set so files go straight
        /// into the destination. With no file-name tags and a Yes, doNotRenameFile is set so names
        /// are kept. With file tags, a separator must be chosen. Any No or missing separator
        /// returns false, so the run does not start.
        /// </summary>
        private bool labelsHaveContent()
        {
            string[] folderLabels = { obj.dropLabel1, obj.dropLabel2, obj.dropLabel3, obj.dropLabel4 };
            string[] fileLabels = { obj.fileDropLabel1, obj.fileDropLabel2, obj.fileDropLabel3, obj.fileDropLabel4, obj.fileDropLabel5 };
            // !folderBool == true holds exactly when folderBool is false, since neither value is
            // ever null here.
            bool? folderBool = false;
            bool? fileBool = false;
            foreach (string folderLabel in folderLabels)
            {
                if (!String.IsNullOrEmpty(folderLabel))
                {
                    folderBool = true;
                    break;
                }
            }
            foreach (string fileLabel in fileLabels)
            {
                if (!String.IsNullOrEmpty(fileLabel))
                {
                    fileBool = true;
                    break;
                }
            }
            if (!folderBool == true)
            {
                if (Form.MessageBox.Show("You have not selected any tag labels to create your folder structure. The files will be placed in your Destination Folder. Did you ment to do this?", "MusicZen", Form.MessageBoxButtons.YesNo, Form.MessageBoxIcon.Asterisk) == Form.DialogResult.No)
                {
                    return false;
                }
                else
                {
                    if (!fileBool == true)
                    {

                        if (Form.MessageBox.Show("You have not selected any tag labels to create your file names. Your files will be moved/copied but not renamed. Did you ment to do this?", "MusicZen", Form.MessageBoxButtons.YesNo, Form.MessageBoxIcon.Asterisk) == Form.DialogResult.No)
                        {
                            return false;
                        }
                        else
                        {
                            // Both markers are set: checkFolderLabels will return "destination"
                            // and checkFileLabels "noRename", so each file keeps its name and goes
                            // directly into the destination.
                            obj.useDestinationOnly = true;
                            obj.doNotRenameFile = true;
                            return true;

                        }

                    }
                    else
                    {
                        // -1 means no separator was chosen; CreateFileName2 would otherwise join
                        // the tags with nothing between them.
                        if (this.separator_comboBox.SelectedIndex == -1)
                        {
                            Form.MessageBox.Show("Please select a separator character for your file names.", "MusicZen", Form.MessageBoxButtons.OK, Form.MessageBoxIcon.Error);

                            return false;
                        }

                        obj.useDestinationOnly = true;
                        return true;
                    }
                }
            }
            else
            {

                if (!fileBool == true)
                {

                    if (Form.MessageBox.Show("You have not selected any tag labels to create your file names. Your files will be moved/copied but not renamed. Did you ment to do this?", "MusicZen", Form.MessageBoxButtons.YesNo, Form.MessageBoxIcon.Asterisk) == Form.DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        // The folder tags stay in use; only renaming is turned off.
                        obj.doNotRenameFile = true;
                        return true;

                    }

                }
                else
                {
                    if (this.separator_comboBox.SelectedIndex == -1)
                    {
                        Form.MessageBox.Show("Please select a separator character for your file names.", "MusicZen", Form.MessageBoxButtons.OK, Form.MessageBoxIcon.Error);

                        return false;
                    }

                    return true;
                }
            }
        }
        /// <summary>
        /// Compacts the non-empty folder slots, in slot order, into the front of a four-element
        /// array and counts them in tagCount, which must start at 0. Example: slots "", "Artist",
        /// "", "Year" give ["Artist", "Year", null, null] and tagCount 2. With useDestinationOnly
        /// the array holds the marker "destination" and tagCount stays 0.
        /// </summary>
        private string[] checkFolderLabels(ref int tagCount)
        {
            string[] labels = { obj.dropLabel1, obj.dropLabel2, obj.dropLabel3, obj.dropLabel4 };
            string[] retString = new string[4];

            // Only an explicit true selects the marker; null, left over from a cleared run, counts
            // as false.
            if (obj.useDestinationOnly == true)
            {
                retString[0] = "destination";
            }
            else
            {
                foreach (string label in labels)
                {
                    if (!string.IsNullOrEmpty(label))
                    {
                        retString[tagCount] = label;
                        tagCount++;
                    }
                }
            }


            return retString;
        }
        /// <summary>
        /// The same compaction for the five file-name slots. With doNotRenameFile the marker
        /// "noRename" is returned and tagCount stays 0.
        /// </summary>
        private string[] checkFileLabels(ref int tagCount)
        {
            string[] fileLabels = { obj.fileDropLabel1, obj.fileDropLabel2, obj.fileDropLabel3, obj.fileDropLabel4, obj.fileDropLabel5 };
            string[] retString = new string[5];
            if (obj.doNotRenameFile == true)
            {
                retString[0] = "noRename";
            }
            else
            {
                foreach (string label in fileLabels)
                {
                    if (!string.IsNullOrEmpty(label))
                    {
                        retString[tagCount] = label;
                        tagCount++;
                    }
                }
            }

            return retString;
        }
        /// <summary>
        /// Builds the folder path for advanced mode from the compacted folder tags. The loop runs
        /// from the last filled slot to the first, so the last slot becomes the top folder. Tags
        /// ["Artist", "Album"] with artist Band and album Live give destination\Live\Band. tagCount
        /// is a copy, so counting it down does not change the caller's value. Tags other than the
        /// four handled names are skipped.
        /// </summary>
        private string CreateNewSongPath2(string[] fNames, string artist, string albumArtist, string album, string year, string genre, string s, string destination, ref string sflag, int tagCount)
        {
            string songP;

            // Checks for the marker. With a zero count and no marker the loop below would not run
            // either, giving the same result.
            if (tagCount == 0 && fNames[0] == "destination")
            {
                songP = obj.destination;
                return songP;
            }

            songP = obj.destination;

            for (; tagCount > 0; tagCount--)
            {
                string tag = fNames[tagCount - 1];

                switch (tag)
                {
                    case "Artist":
                        songP = songP + "\\" + artist;
                        break;
                    case "Album":
                        songP = songP + "\\" + album;
                        break;
                    case "Year":
                        songP = songP + "\\" + year;
                        break;
                    case "Genre":
                        songP = songP + "\\" + genre;
                        break;


                }

            }


            return songP;

        }
        /// <summary>
        /// Builds the file path for advanced mode. With the "noRename" marker the original file
        /// name is reused. Otherwise tags are read from the last filled slot to the first, and each
        /// is followed by the separator except the value from the first slot, which is added last.
        /// A Track value is followed by " - " instead. Example: slots "Track", "Title" with
        /// separator 0, track "7" and title Intro give "Intro_ 07.mp3".
        /// </summary>
        private string CreateFileName2(string[] fileNames, string artist, string albumArtist, string album, string year, string genre, string track, string title, string s, string fileName, string nSongPath, string source, string destination, int tagCount)
        {
            string fileName2;
            string fName = "";
            string seperator = "";

            // obj.fileName, set for each song in bw_DoWork, already carries ".mp3", so nothing is
            // appended.
            if (tagCount == 0 && fileNames[0] == "noRename")
            {
                fName = obj.fileName;
                fileName2 = nSongPath + "\\" + fName;
            }
            else
            {
                // Separator indexes follow the combo box order: 0 gives "_ ", 1 gives " - " and 2
                // gives two spaces. Any other index leaves the separator empty.
                switch (obj.separator)
                {
                    case 0:
                        seperator = "_ ";
                        break;
                    case 1:
                        seperator = " - ";
                        break;
                    case 2:
                        seperator = "  ";
                        break;

                }


                while (tagCount > 0)
                {
                    string tag = fileNames[tagCount - 1];

                    switch (tag)
                    {
                        case "Artist":
                            if (tagCount == 1)
                            {
                                fName = fName + artist;
                            }
                            else
                            {
                                fName = fName + artist + seperator;
                            }
                            break;

                        case "Album":
                            if (tagCount == 1)
                            {
                                fName = fName + album;
                            }
                            else
                            {
                                fName = fName + album + seperator;
                            }
                            break;

                        case "Year":
                            if (tagCount == 1)
                            {
                                fName = fName + year;
                            }
                            else
                            {
                                fName = fName + year + seperator;
                            }
                            break;

                        case "Genre":
                            if (tagCount == 1)
                            {
                                fName = fName + genre;
                            }
                            else
                            {
                                fName = fName + genre + seperator;
                            }
                            break;

                        case "Track":
                            // Track and title are normalised only when their tag is used, so
                            // missing values are logged only for names that need them.
                            CheckTrackNumber(ref track, s, source, destination);
                            if (tagCount == 1)
                            {
                                fName = fName + track;
                            }
                            else
                            {
                                // A track followed by another tag always gets " - ", matching the
                                // "Track# - Title" form of the basic layouts.
                                fName = fName + track + " - ";
                            }
                            break;

                        case "Title":
                            CheckTitle(ref title, fileName, s, source, destination);
                            if (tagCount == 1)
                            {
                                fName = fName + title;
                            }
                            else
                            {
                                fName = fName + title + seperator;
                            }
                            break;


                    }




                    tagCount--;
                }

                // CheckTrackNumber does not clean the track text, so this pass covers it along
                // with the other parts before ".mp3" is appended.
                fileNameCleanUp(ref fName);

                fileName2 = nSongPath + "\\" + fName + ".mp3";

            }

            return fileName2;
        }


        /// <summary>
        /// Chooses the artist name for folders and file names. When both tags are set and differ,
        /// ignoring case, the album artist is used, so tracks of one album with different track
        /// artists share one name. A single set tag is used as is. With neither set, "Unknown
        /// Artist" is returned without a log line.
        /// </summary>
        private string CheckArtist(string artist, string albumArtist, string song)
        {
            if (!String.IsNullOrEmpty(artist))
            {
                if (!String.IsNullOrEmpty(albumArtist))
                {
                    if (String.Equals(artist, albumArtist, StringComparison.OrdinalIgnoreCase))
                    {
                        fileNameCleanUp(ref artist);
                        return artist;
                    }
                    else
                    {
                        fileNameCleanUp(ref albumArtist);
                        return albumArtist;
                    }
                }
                else
                {
                    fileNameCleanUp(ref artist);
                    return artist;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(albumArtist))
                {
                    fileNameCleanUp(ref albumArtist);
                    return albumArtist;
                }
                else
                {
                    artist = "Unknown Artist";
                    return artist;
                }
            }
        }


        /// <summary>
        /// Returns the cleaned album name, or "Unknown Album" with a log line when the tag is
        /// empty.
        /// </summary>
        private string CheckAlbum(string album, string song)
        {
            if (!String.IsNullOrEmpty(album))
            {
                fileNameCleanUp(ref album);
                return album;
            }
            else
            {
                album = "Unknown Album";
                write_to_error_file("Song is missing the Album Tag:    " + song, obj.destination);
                return album;
            }
        }

        /// <summary>
        /// The year is used as text, so a value such as "1999-05" is kept and only cleaned. An
        /// empty tag becomes "Unknown Year" and is logged.
        /// </summary>
        private string CheckYear(string year, string song)
        {
            if (!String.IsNullOrEmpty(year))
            {
                fileNameCleanUp(ref year);
                return year;
            }
            else
            {
                year = "Unknown Year";
                write_to_error_file("Song is missing the Year Tag:    " + song, obj.destination);
                return year;
            }
        }

        private void minimize_button_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Moves the window only when the press lands on the canvas itself, not on a control inside
        /// it, so controls on the canvas keep working.
        /// </summary>
        private void Canvas2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Canvas2.IsMouseDirectlyOver)
            {
                DragMove();
            }
        }

        /// <summary>
        /// The same rule for the other canvas.
        /// </summary>
        private void Canvas1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Canvas1.IsMouseDirectlyOver)
            {
                DragMove();
            }
        }

        /// <summary>
        /// The rectangle serves only as a drag handle, so no hit check is needed.
        /// </summary>
        private void drag_rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Opens a web page only after CheckForInternetConnection succeeds. That check runs on the
        /// UI thread and blocks it until the request ends.
        /// </summary>
        private void ralviRio_link_Click(object sender, RoutedEventArgs e)
        {
            if (CheckForInternetConnection() == true)
            {
                Process.Start("http://organizer-home.example");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Make sure you have a connection to the internet and then try again.", "MusicZen - No Internet connection found.",Form.MessageBoxButtons.OK, Form.MessageBoxIcon.Warning);
            }
 
        }

        /// <summary>
        /// Drops the last four characters, so "Intro.mp3" gives "Intro". Callers pass names ending
        /// in ".mp3". A name shorter than four characters would throw ArgumentOutOfRangeException.
        /// </summary>
        private string getFileName(string fileName)
        {
            fileName = fileName.Remove(fileName.Length - 4, 4);
            return fileName;
        }

        /// <summary>
        /// Opens the license window, or brings the existing one forward and restores it if it is
        /// minimized. IsOpen is set here after Show. A window whose IsOpen is false is replaced by
        /// a new one rather than reused.
        /// </summary>
        private void Key_icon_inactive_bttn_Click(object sender, EventArgs e)
        {

            
            if(licenceForm == null || licenceForm.IsOpen == false)
            {
                licenceForm = new MusicZen.license();
                licenceForm.Show();
                licenceForm.IsOpen = true;
            }
            else
            { 
                licenceForm.Activate();
                licenceForm.WindowState = WindowState.Normal; 
            }
   

        }

        /// <summary>
        /// Closes the license window first when it is open, then the main window; every path ends
        /// in Close().
        /// </summary>
        private void close_button_Click(object sender, RoutedEventArgs e)
        {
            if (licenceForm != null)
            {
                if (licenceForm.IsOpen == true)
                {
                    licenceForm.Close();
                    Close();

                }
                else
                {
                    Close();
                }
            }
            else
            {
                
                Close();
            }

        }

        private void Key_icon_active_bttn_Click(object sender, RoutedEventArgs e)
        {

            if (licenceForm == null || licenceForm.IsOpen == false)
            {
                licenceForm = new MusicZen.license();
                licenceForm.licensedUser_label.Content = userName;
                licenceForm.licensedUserEmail_label.Content = userEmail;

                licenceForm.licenseActivationDate_label.Content = "License: " + char.ToUpper(licState[0]) + licState.Substring(1);
                licenceForm.licenseType_label.Content = "Type: " + licType;
                licenceForm.activate_canvas.Visibility = Visibility.Hidden;
                licenceForm.licenseInfo_canvas.Visibility = Visibility.Visible;
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                
                licenceForm.versionNumber_label.Content = version.Substring(0, 5);
                licenceForm.Show();
                licenceForm.IsOpen = true;
            }
            else
            {
                licenceForm.Activate();
                licenceForm.WindowState = WindowState.Normal;
            }

           
        }
    }
}
