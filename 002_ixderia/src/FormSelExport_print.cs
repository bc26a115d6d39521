namespace ixderia
{
    /// <summary>The print's choices: as the PDF export's, without a folder ("frame;;scale;orientation").</summary>
    public class FormSelExport_print : FormSelExport_pdf
    {
        public FormSelExport_print() : base("PRINT", false) { }
    }
}
