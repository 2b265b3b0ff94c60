using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;

namespace VisioForge.MediaFramework.ONVIF
{
    [MessageContract(WrapperName = "CreateRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class CreateRulesRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public string ConfigurationToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
        [XmlElement("Rule")]
        public Config[] Rule;

        public CreateRulesRequest()
        {
        }

        public CreateRulesRequest(string ConfigurationToken, Config[] Rule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.Rule = Rule;
        }
    }

    [MessageContract(WrapperName = "CreateRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class CreateRulesResponse
    {
        public CreateRulesResponse()
        {
        }
    }

    [MessageContract(WrapperName = "DeleteRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class DeleteRulesRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public string ConfigurationToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
        [XmlElement("RuleName")]
        public string[] RuleName;

        public DeleteRulesRequest()
        {
        }

        public DeleteRulesRequest(string ConfigurationToken, string[] RuleName)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.RuleName = RuleName;
        }
    }

    [MessageContract(WrapperName = "DeleteRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class DeleteRulesResponse
    {
        public DeleteRulesResponse()
        {
        }
    }

    [MessageContract(WrapperName = "GetRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetRulesRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public string ConfigurationToken;

        public GetRulesRequest()
        {
        }

        public GetRulesRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    [MessageContract(WrapperName = "GetRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetRulesResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        [XmlElement("Rule")]
        public Config[] Rule;

        public GetRulesResponse()
        {
        }

        public GetRulesResponse(Config[] Rule)
        {
            this.Rule = Rule;
        }
    }

    [MessageContract(WrapperName = "GetRuleOptions", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetRuleOptionsRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public XmlQualifiedName RuleType;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
        public string ConfigurationToken;

        public GetRuleOptionsRequest()
        {
        }

        public GetRuleOptionsRequest(XmlQualifiedName RuleType, string ConfigurationToken)
        {
            this.RuleType = RuleType;
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    [MessageContract(WrapperName = "GetRuleOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class GetRuleOptionsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        [XmlElement("RuleOptions")]
        public ConfigOptions[] RuleOptions;

        public GetRuleOptionsResponse()
        {
        }

        public GetRuleOptionsResponse(ConfigOptions[] RuleOptions)
        {
            this.RuleOptions = RuleOptions;
        }
    }

    [MessageContract(WrapperName = "ModifyRules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class ModifyRulesRequest
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public string ConfigurationToken;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
        [XmlElement("Rule")]
        public Config[] Rule;

        public ModifyRulesRequest()
        {
        }

        public ModifyRulesRequest(string ConfigurationToken, Config[] Rule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.Rule = Rule;
        }
    }

    [MessageContract(WrapperName = "ModifyRulesResponse", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class ModifyRulesResponse
    {
        public ModifyRulesResponse()
        {
        }
    }
}
