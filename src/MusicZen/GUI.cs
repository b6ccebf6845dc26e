namespace MusicZen
{
    /// <summary>
    /// Holds the settings of one organizing run of MainWindow.
    /// </summary>
    public class GUI
    {
        public string _source;
        public string _destination;
        public string _fileName;
        public string _numberBox;
        public string _numberBox1;
        public string _dropLabel1;
        public string _dropLabel2;
        public string _dropLabel3;
        public string _dropLabel4;
        public string _fileDropLabel1;
        public string _fileDropLabel2;
        public string _fileDropLabel3;
        public string _fileDropLabel4;
        public string _fileDropLabel5;
        public bool? _move;
        public bool? _copy;
        public bool? _doNotRenameFile;
        public bool? _useDestinationOnly;
        public int _duplicate;
        public int _separator;

        public string source { get { return _source; } set { _source = value; } }
        public string destination { get { return _destination; } set { _destination = value; } }
        public string fileName { get { return _fileName; } set { _fileName = value; } }
        public string numberBox { get { return _numberBox; } set { _numberBox = value; } }
        public string numberBox1 { get { return _numberBox1; } set { _numberBox1 = value; } }
        public string dropLabel1 { get { return _dropLabel1; } set { _dropLabel1 = value; } }
        public string dropLabel2 { get { return _dropLabel2; } set { _dropLabel2 = value; } }
        public string dropLabel3 { get { return _dropLabel3; } set { _dropLabel3 = value; } }
        public string dropLabel4 { get { return _dropLabel4; } set { _dropLabel4 = value; } }
        public string fileDropLabel1 { get { return _fileDropLabel1; } set { _fileDropLabel1 = value; } }
        public string fileDropLabel2 { get { return _fileDropLabel2; } set { _fileDropLabel2 = value; } }
        public string fileDropLabel3 { get { return _fileDropLabel3; } set { _fileDropLabel3 = value; } }
        public string fileDropLabel4 { get { return _fileDropLabel4; } set { _fileDropLabel4 = value; } }
        public string fileDropLabel5 { get { return _fileDropLabel5; } set { _fileDropLabel5 = value; } }
        public bool? move { get { return _move; } set { _move = value; } }
        public bool? copy { get { return _copy; } set { _copy = value; } }
        public bool? doNotRenameFile { get { return _doNotRenameFile; } set { _doNotRenameFile = value; } }
        public bool? useDestinationOnly { get { return _useDestinationOnly; } set { _useDestinationOnly = value; } }
        public int duplicate { get { return _duplicate; } set { _duplicate = value; } }
        public int separator { get { return _separator; } set { _separator = value; } }
    }
}
