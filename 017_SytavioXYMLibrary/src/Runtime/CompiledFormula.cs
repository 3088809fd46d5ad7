/*
 * Compiles a formula given as metadata into an in-memory C# method and evaluates it on a Double.
 * The constructor reads the code and argument text, wraps them in a source template, compiles it
 * with CodeDomProvider and keeps the instance and MethodInfo of the generated Calculate method.
 * The outcome, success or error text, is cached per code text in a static dictionary shared by all
 * instances. IsValid and Error report it, and Calculate invokes the method by reflection.
 */
namespace Sytavio.XYMLibrary.Runtime
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Text;

    public class CompiledFormula
    {
        #region Constants
        private const String NAMESPACE = "FormulaNamespace";
        private const String CLASS_NAME = "FormulaSourceCode";
        private const String FULL_CLASS_NAME = NAMESPACE + "." + CLASS_NAME;
        private const String METHOD_NAME = "Calculate";
        #endregion

        #region Attributes
        private readonly String m_code;
        private readonly String m_arguments;
        private Object m_formulaInstance;
        private MethodInfo m_method;
        #endregion

        #region Private structure
        /// <summary>
        /// Outcome of one compilation as stored in the cache: generated instance and method,
        /// whether it compiled, and the collected error text.
        /// </summary>
        private struct CompiledFormulaDescriptor
        {
            private readonly Object m_formulaInstance;
            private readonly MethodInfo m_mi;
            private readonly Boolean m_isValid;
            private readonly String m_errorMessage;

            #region Public property(ies)
            public Object FormulaInstance
            {
                get
                {
                    return m_formulaInstance;
                }
            }
            #endregion

            #region Internal property(ies)
            internal MethodInfo MI
            {
                get
                {
                    return m_mi;
                }
            }

            internal Boolean IsValid
            {
                get
                {
                    return m_isValid;
                }
            }

            internal String ErrorMessage
            {
                get
                {
                    return m_errorMessage;
                }
            }
            #endregion

            #region Internal method(s)
            internal CompiledFormulaDescriptor(Object formulaInstance, MethodInfo mi, Boolean isValid, String errorMessage)
            {
                m_formulaInstance = formulaInstance;
                m_mi = mi;
                m_isValid = isValid;
                m_errorMessage = errorMessage;
            }
            #endregion
        }
        #endregion

        #region Static attribute(s)
        /// <summary>
        /// Keyed by the code text alone, so a later formula with identical code reuses the first
        /// result, including a failed one, whatever its argument text.
        /// </summary>
        private static Dictionary<String, CompiledFormulaDescriptor> s_code_vs_formulaDescriptions = new Dictionary<String, CompiledFormulaDescriptor>();
        #endregion

        #region Public property(ies)
        public Boolean IsValid
        {
            get;
            private set;
        }

        public String Error
        {
            get;
            private set;
        }
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Under code access security this link demand requires the immediate caller to have full
        /// trust.
        /// </summary>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public CompiledFormula(RuntimeMetadataProperty formulaProperty)
        {
            // Counts every CODE or ARGUMENT item seen; compilation is attempted only when the
            // count is exactly 2.
            Int32 matched = 0;

            foreach(RuntimeMetadataItem item in formulaProperty.Metadata.Items)
            {
                if(item.Name == RuntimeMetadata.CODE)
                {
                    m_code = item.CurrentProperty.Value;
                    matched++;
                }
                else if(item.Name == RuntimeMetadata.ARGUMENT)
                {
                    m_arguments = item.CurrentProperty.Value;
                    matched++;
                }
            }

            CompiledFormulaDescriptor formulaDescriptor;

            if(matched == 2)
            {
                if(s_code_vs_formulaDescriptions.ContainsKey(m_code))
                {
                    formulaDescriptor = s_code_vs_formulaDescriptions[m_code];
                }
                else
                {
                    // The template receives namespace, class name, method name, argument text and
                    // code text as format arguments 0 to 4.
                    String method_code = String.Format(CultureInfo.InvariantCulture, Properties.Resources.FormulaSourceCode, NAMESPACE, CLASS_NAME, METHOD_NAME, m_arguments, m_code);
                    CodeDomProvider compiler = CodeDomProvider.CreateProvider("csharp");
                    CompilerParameters parms = new CompilerParameters()
                    {
                        CompilerOptions = "/optimize+",
                        GenerateExecutable = false,
                        GenerateInMemory = true,
                        IncludeDebugInformation = false
                    };

                    CompilerResults cr = compiler.CompileAssemblyFromSource(parms, new String[] { method_code });
                    Object formulaInstance = null;
                    MethodInfo mi = null;
                    StringBuilder errorMessage = new StringBuilder();

                    // On success the class is instantiated by its fixed full name and the public
                    // Calculate method is looked up on it.
                    if(cr.Errors.HasErrors == false)
                    {
                        formulaInstance = cr.CompiledAssembly.CreateInstance(FULL_CLASS_NAME);
                        mi = formulaInstance.GetType().GetMethod(METHOD_NAME);
                    }
                    else
                    {
                        // Only errors, not warnings, are joined into the message, each prefixed
                        // with the argument and code text and with no separator between entries.
                        foreach(CompilerError compilerError in cr.Errors)
                        {
                            if(compilerError.IsWarning == false)
                            {
                                errorMessage.Append(String.Format(CultureInfo.CurrentCulture, "'{0}:{1}', {2}", m_arguments, m_code, compilerError.ErrorText));
                            }
                        }
                    }

                    // Failed compilations are cached too, so the same code is not recompiled.
                    s_code_vs_formulaDescriptions.Add(m_code, formulaDescriptor = new CompiledFormulaDescriptor(formulaInstance, mi, cr.Errors.HasErrors == false, errorMessage.ToString()));
                }
            }
            else
            {
                // This outcome is not cached.
                formulaDescriptor = new CompiledFormulaDescriptor(null, null, false, "Invalid number of requested attributes for the current formula definition.");
            }

            IsValid = formulaDescriptor.IsValid;
            Error = formulaDescriptor.ErrorMessage;
            m_method = formulaDescriptor.MI;
            m_formulaInstance = formulaDescriptor.FormulaInstance;
        }
        #endregion

        #region Internal method(s)
        /// <summary>
        /// Check IsValid first: for an invalid formula the method and instance are null. The value
        /// is boxed as the single argument and the result is unboxed as Double.
        /// </summary>
        internal Double Calculate(Double value)
        {
            return (Double)m_method.Invoke(m_formulaInstance, new Object[] { value });
        }
        #endregion
    }
}
