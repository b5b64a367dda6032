using System.IO;
using System.Linq;
using System.Text;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Writes the request file (ASR) the licensing library makes an offline short code from: the
    /// product id, its key and its feature lines.
    /// </summary>
    public class LicenseRelatedFileCreator
    {
        /// <summary>
        /// A temporary request file of the product; the caller deletes it.
        /// </summary>
        public virtual string GenerateTempShortCodeAsrForProduct(ProductInfo product)
        {
            Trace.LogEnter(nameof(LicenseRelatedFileCreator), nameof(GenerateTempShortCodeAsrForProduct));
            string path = Path.GetTempFileName();
            var content = new StringBuilder();
            content.AppendLine("<ActivationRequest>");
            content.AppendLine("  <ProductId>" + product.Name + "</ProductId>");
            content.AppendLine("  <ActivationId>" + System.Security.SecurityElement.Escape(product.ProductKey?.Key ?? "") + "</ActivationId>");
            content.AppendLine("  <Features>");
            foreach (var line in product.Features.Select(f => "INCREMENT " + f + " pspd " + product.LicenseVersion.Version))
                content.AppendLine("    <Line>" + line + "</Line>");
            content.AppendLine("  </Features>");
            content.AppendLine("</ActivationRequest>");
            File.WriteAllText(path, content.ToString(), Encoding.UTF8);
            return path;
        }
    }
}
