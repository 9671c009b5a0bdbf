/*
 * OptionsDlg shows one grid row per option and turns each row's text through the converter named
 * in its spec. It sends its Observer the whole list as one batch after loading, and a one-spec
 * batch after each edit. DotNetObserver passes batches to its SetValues subscribers and keeps one
 * instance per id, so callers asking for the same id reach the same listeners. The three
 * converters are empty subclasses so they can be found by type name. EventViewer is a read-only
 * multi-line text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

// The plug-in's managed controls: the options view with its observer and converters, and the
// event viewer.
namespace mxwDotNetCS
{
    /// <summary>One option: its name, its value and the type name of the converter that shows it.</summary>
    public class PropertySpec
    {
        public string Name;
        public object Value;
        public string Converter;
    }

    public class BatchPropertySpecEventArgs : EventArgs
    {
        public readonly PropertySpec[] Specs;

        public BatchPropertySpecEventArgs(PropertySpec[] specs)
        {
            Specs = specs;
        }
    }

    public delegate void BatchPropertySpecEventHandler(object sender, BatchPropertySpecEventArgs args);

    /// <summary>Carries batches of option values from a view to whoever listens; one per id.</summary>
    public class DotNetObserver
    {
        /// <summary>
        /// A static registry shared by every caller for the life of the process; nothing removes an
        /// entry.
        /// </summary>
        private static readonly Dictionary<int, DotNetObserver> observers = new Dictionary<int, DotNetObserver>();

        public event BatchPropertySpecEventHandler SetValues;

        /// <summary>
        /// Creates the observer on the first request and returns the same one after that, so
        /// GetObserver(2) twice gives one object.
        /// </summary>
        public static DotNetObserver GetObserver(int id)
        {
            DotNetObserver observer;
            if (!observers.TryGetValue(id, out observer))
            {
                observer = new DotNetObserver();
                observers[id] = observer;
            }
            return observer;
        }

        public void OnSetValues(object sender, BatchPropertySpecEventArgs args)
        {
            // With no subscribers the batch is dropped.
            if (SetValues != null)
            {
                SetValues(sender, args);
            }
        }
    }

    /// <summary>
    /// ConverterOf creates these from the name in PropertySpec.Converter, so that name must resolve
    /// through Type.GetType.
    /// </summary>
    public class mxwDoubleConverter : DoubleConverter { }

    public class StringEnumConverter : StringConverter { }

    public class mxwInt32Converter : Int32Converter { }

    /// <summary>
    /// The options view: a row per option, its value shown through its converter. Loading the
    /// options and each edit send a batch of values to the observer.
    /// </summary>
    public class OptionsDlg : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        /// <summary>
        /// Index i matches grid row i, since ShowOptions adds one row per spec in order.
        /// </summary>
        private PropertySpec[] specs = new PropertySpec[0];
        /// <summary>
        /// True while ShowOptions fills the grid, so OnCellValueChanged sends nothing before the
        /// full batch.
        /// </summary>
        private bool loading;

        public event EventHandler OnOK;
        public event EventHandler OnCancel;
        public event EventHandler OnRestoreDefaults;

        public DotNetObserver Observer { get; set; }

        public OptionsDlg()
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            // Column 0 holds the read-only name, and column 1 the value that is edited and read
            // back.
            grid.Columns.Add("name", "Option");
            grid.Columns.Add("value", "Value");
            grid.Columns[0].ReadOnly = true;
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.CellValueChanged += OnCellValueChanged;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            // With right-to-left flow the first button added lands rightmost: Cancel, then OK,
            // then Restore Defaults on the left. Program.Click finds them by these names.
            AddButton(buttons, "cancel", "Cancel", delegate { if (OnCancel != null) OnCancel(this, EventArgs.Empty); });
            AddButton(buttons, "ok", "OK", delegate { if (OnOK != null) OnOK(this, EventArgs.Empty); });
            AddButton(buttons, "defaults", "Restore Defaults", delegate { if (OnRestoreDefaults != null) OnRestoreDefaults(this, EventArgs.Empty); });
            // The grid is at index 0 and the panel at 1. Docking runs from the back, so the bottom
            // panel is placed first and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        private static void AddButton(Control panel, string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            panel.Controls.Add(button);
        }

        private static TypeConverter ConverterOf(PropertySpec spec)
        {
            // A null or unknown name gives no converter, and the value is then shown and read as
            // plain text.
            Type type = spec.Converter == null ? null : Type.GetType(spec.Converter);
            return type == null ? null : (TypeConverter)Activator.CreateInstance(type);
        }

        /// <summary>Shows these options and sends their values to the observer as one batch.</summary>
        public void ShowOptions(PropertySpec[] options)
        {
            specs = options;
            loading = true;
            grid.Rows.Clear();
            foreach (PropertySpec spec in specs)
            {
                TypeConverter converter = ConverterOf(spec);
                grid.Rows.Add(spec.Name, converter == null ? Convert.ToString(spec.Value) : converter.ConvertToString(spec.Value));
            }
            loading = false;
            // Sent only after the loop, so listeners get every option at once.
            Send(specs);
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs args)
        {
            // A RowIndex below 0 belongs to a header cell.
            if (loading || args.RowIndex < 0)
            {
                return;
            }
            PropertySpec spec = specs[args.RowIndex];
            TypeConverter converter = ConverterOf(spec);
            string text = Convert.ToString(grid.Rows[args.RowIndex].Cells[1].Value);
            PropertySpec edit = new PropertySpec();
            edit.Name = spec.Name;
            edit.Converter = spec.Converter;
            // Text the converter can't parse makes ConvertFromString throw inside this grid event;
            // without a converter the value stays a string.
            edit.Value = converter == null ? text : converter.ConvertFromString(text);
            // The batch holds only the edited option, under its own name.
            Send(new PropertySpec[] { edit });
        }

        private void Send(PropertySpec[] batch)
        {
            if (Observer != null)
            {
                Observer.OnSetValues(this, new BatchPropertySpecEventArgs(batch));
            }
        }
    }

    /// <summary>Shows the event lines that the host writes into it; Clear() empties it.</summary>
    public class EventViewer : TextBox
    {
        public EventViewer()
        {
            // Text reaches it through AppendText, and Lines counts the lines, as EventViewerTool
            // reads them.
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }
}
