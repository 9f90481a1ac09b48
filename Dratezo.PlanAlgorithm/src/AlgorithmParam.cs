using System;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// Base of the calculation parameters: each kind is tagged with its ParameterType and reads
    /// its values out of the parameter XML that LoadContent puts in paraXml.
    /// </summary>
    public abstract class AlgorithmParam
    {
        protected XElement paraXml;

        protected ParameterType ParameterType { get; private set; }

        protected AlgorithmParam(ParameterType type)
        {
            ParameterType = type;
        }

        public abstract void LoadContent();

        /// <summary>
        /// The element at path (an XPath below paraXml) itself when T is XElement, otherwise its
        /// text converted to T, e.g. GetValue&lt;double&gt;("CPI").
        /// </summary>
        public T GetValue<T>(string path)
        {
            if (paraXml == null)
            {
                throw new InvalidOperationException(ParameterType + " parameters are not loaded");
            }
            XElement node = paraXml.XPathSelectElement(path);
            if (node == null)
            {
                throw new ArgumentException(string.Format("{0} parameter {1} not found", ParameterType, path));
            }
            if (typeof(T) == typeof(XElement))
            {
                return (T)(object)node;
            }
            return (T)Convert.ChangeType(node.Value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
