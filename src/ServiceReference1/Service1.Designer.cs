namespace SilverlightApplication2.Web.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ServiceReference1.Service1")]
    public interface Service1 {
        [System.ServiceModel.OperationContractAttribute(Action="urn:Service1/GetFiles", ReplyAction="urn:Service1/GetFilesResponse")]
        string[] GetFiles(string path, string pattern);
    }
}
