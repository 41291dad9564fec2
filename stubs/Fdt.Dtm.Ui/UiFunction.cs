// Stand-in for the FDT 2 DTM's user interface function (Fdt.Dtm.Ui.UiFunction).
namespace Fdt.Dtm.Ui
{
    /// <summary>A user interface function of a DTM.</summary>
    public class UiFunction
    {
        /// <summary>Gets or sets the function id.</summary>
        public string FunctionId { get; set; }
    }
}
