namespace VisioForge.MediaFramework.ONVIF {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.CodeDom.Compiler;
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class RuleEnginePortClient : ClientBase<RuleEnginePort>, RuleEnginePort {

        public RuleEnginePortClient() {
        }

        public RuleEnginePortClient(string endpointConfigurationName) 
            : base(endpointConfigurationName) {
        }

        public RuleEnginePortClient(string endpointConfigurationName, string remoteAddress) 
            : base(endpointConfigurationName, remoteAddress) {
        }

        public RuleEnginePortClient(string endpointConfigurationName, EndpointAddress remoteAddress) 
            : base(endpointConfigurationName, remoteAddress) {
        }

        public RuleEnginePortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) 
            : base(binding, remoteAddress) {
        }

        public SupportedRules GetSupportedRules(string ConfigurationToken) {
            return base.Channel.GetSupportedRules(ConfigurationToken);
        }

        public Task<SupportedRules> GetSupportedRulesAsync(string ConfigurationToken) {
            return base.Channel.GetSupportedRulesAsync(ConfigurationToken);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CreateRulesResponse RuleEnginePort.CreateRules(CreateRulesRequest request) {
            return base.Channel.CreateRules(request);
        }

        public void CreateRules(string ConfigurationToken, Config[] Rule) {
            CreateRulesRequest inValue = new CreateRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Rule = Rule;
            ((RuleEnginePort)(this)).CreateRules(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<CreateRulesResponse> RuleEnginePort.CreateRulesAsync(CreateRulesRequest request) {
            return base.Channel.CreateRulesAsync(request);
        }

        public Task<CreateRulesResponse> CreateRulesAsync(string ConfigurationToken, Config[] Rule) {
            CreateRulesRequest inValue = new CreateRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Rule = Rule;
            return ((RuleEnginePort)(this)).CreateRulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        DeleteRulesResponse RuleEnginePort.DeleteRules(DeleteRulesRequest request) {
            return base.Channel.DeleteRules(request);
        }

        public void DeleteRules(string ConfigurationToken, string[] RuleName) {
            DeleteRulesRequest inValue = new DeleteRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.RuleName = RuleName;
            ((RuleEnginePort)(this)).DeleteRules(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<DeleteRulesResponse> RuleEnginePort.DeleteRulesAsync(DeleteRulesRequest request) {
            return base.Channel.DeleteRulesAsync(request);
        }

        public Task<DeleteRulesResponse> DeleteRulesAsync(string ConfigurationToken, string[] RuleName) {
            DeleteRulesRequest inValue = new DeleteRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.RuleName = RuleName;
            return ((RuleEnginePort)(this)).DeleteRulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetRulesResponse RuleEnginePort.GetRules(GetRulesRequest request) {
            return base.Channel.GetRules(request);
        }

        public Config[] GetRules(string ConfigurationToken) {
            GetRulesRequest inValue = new GetRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            GetRulesResponse retVal = ((RuleEnginePort)(this)).GetRules(inValue);
            return retVal.Rule;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetRulesResponse> RuleEnginePort.GetRulesAsync(GetRulesRequest request) {
            return base.Channel.GetRulesAsync(request);
        }

        public Task<GetRulesResponse> GetRulesAsync(string ConfigurationToken) {
            GetRulesRequest inValue = new GetRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            return ((RuleEnginePort)(this)).GetRulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetRuleOptionsResponse RuleEnginePort.GetRuleOptions(GetRuleOptionsRequest request) {
            return base.Channel.GetRuleOptions(request);
        }

        public ConfigOptions[] GetRuleOptions(System.Xml.XmlQualifiedName RuleType, string ConfigurationToken) {
            GetRuleOptionsRequest inValue = new GetRuleOptionsRequest();
            inValue.RuleType = RuleType;
            inValue.ConfigurationToken = ConfigurationToken;
            GetRuleOptionsResponse retVal = ((RuleEnginePort)(this)).GetRuleOptions(inValue);
            return retVal.RuleOptions;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetRuleOptionsResponse> RuleEnginePort.GetRuleOptionsAsync(GetRuleOptionsRequest request) {
            return base.Channel.GetRuleOptionsAsync(request);
        }

        public Task<GetRuleOptionsResponse> GetRuleOptionsAsync(System.Xml.XmlQualifiedName RuleType, string ConfigurationToken) {
            GetRuleOptionsRequest inValue = new GetRuleOptionsRequest();
            inValue.RuleType = RuleType;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((RuleEnginePort)(this)).GetRuleOptionsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ModifyRulesResponse RuleEnginePort.ModifyRules(ModifyRulesRequest request) {
            return base.Channel.ModifyRules(request);
        }

        public void ModifyRules(string ConfigurationToken, Config[] Rule) {
            ModifyRulesRequest inValue = new ModifyRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Rule = Rule;
            ((RuleEnginePort)(this)).ModifyRules(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<ModifyRulesResponse> RuleEnginePort.ModifyRulesAsync(ModifyRulesRequest request) {
            return base.Channel.ModifyRulesAsync(request);
        }

        public Task<ModifyRulesResponse> ModifyRulesAsync(string ConfigurationToken, Config[] Rule) {
            ModifyRulesRequest inValue = new ModifyRulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.Rule = Rule;
            return ((RuleEnginePort)(this)).ModifyRulesAsync(inValue);
        }
    }
}
