/*
 * Serves as the base for handlers that work with both the license gateway and the local CodeMeter
 * runtime. It builds the GatewayCall and CodeMeterWrapper lazily from Config and offers
 * CreateContainer for registering a fresh container. Every failure is funnelled through
 * CreateException, so derived Execute methods catch a single exception type.
 */
using System;
using JalvoNix.Desktop.LicenseManager.Helpers;
using WibuLcGatewayApi;
using IZLocalization;

namespace JalvoNix.Desktop.LicenseManager.Wibu.Handlers
{
    internal abstract class AdvancedHandlerBase<T> : HandlerBase<T> where T : AdvancedHandlerBaseConfig
    {
        /// <summary>
        /// Lazy creation reads Config only on first access, so config values changed before that
        /// first use still take effect.
        /// </summary>
        private readonly Lazy<CodeMeterWrapper> _codeMeterWrapper;
        private readonly Lazy<GatewayCall> _gatewayCall;

        protected AdvancedHandlerBase(T config)
            : base(config)
        {
            _gatewayCall = new Lazy<GatewayCall>(CreateGatewayCall);
            _codeMeterWrapper = new Lazy<CodeMeterWrapper>(CreateCodeMeterWrapper);
        }

        protected GatewayCall GatewayCall => _gatewayCall.Value;

        protected CodeMeterWrapper CodeMeterWrapper => _codeMeterWrapper.Value;

        /// <summary>
        /// The derived Execute methods catch only InvalidSingleOperationException, so an override
        /// returning another type would escape those catches.
        /// </summary>
        protected virtual Exception CreateException(string message, Exception innerException = null)
        {
            return new InvalidSingleOperationException(message, innerException);
        }

        protected string CreateContainer()
        {
            // Container-Informationen holen: Erhält man die vollständigen Lizenzinformationen
            // einer Container-Lizenz. Diese Container-Lizenz wird von CodeMeter benötigt um
            // eine Zertifikat und ein Remote Look zu schreiben
            var returnType = GatewayCall.GetLicenseInformationFile(Config.FirmCode, Config.CmActId, out WibuLcGatewayApi.JsonUpdate update);
            // update may be null when the call fails.
            string error = GetError(returnType, update?.ReturnMessage);
            if (!string.IsNullOrEmpty(error))
            {
                throw CreateException(error);
            }

            // The license information content is registered with CodeMeter, which hands back the
            // new container's id through container.
            bool registerResult = CodeMeterWrapper.RegisterCmActLicense(update.Result.content, out string container);
            Validate(registerResult);

            return container;
        }

        /// <summary>
        /// The default message is the activation error text; DeactivationHandler and
        /// SynchronizationHandler declare their own Validate with other default texts.
        /// </summary>
        protected void Validate(bool value, string errorMessage = null)
        {
            if (!value)
            {
                string exceptionMessage = errorMessage ?? IZResourceManager.GetString("LicenseManager.ErrorDuringActivatingLicense");
                throw CreateException(exceptionMessage);
            }
        }

        protected string GetError(JsonReturnType value, WibuLcGatewayApi.JsonMessage.JsonReturnMessage message)
        {
            return WibuHelper.GetError(value, message);
        }

        private GatewayCall CreateGatewayCall()
        {
            return new GatewayCall(Config.ServerUrl);
        }

        private CodeMeterWrapper CreateCodeMeterWrapper()
        {
            var cmCT = new JsonCmContainerType { FirmCode = Config.FirmCode, CmActId = Config.CmActId };
            var wrapper = new CodeMeterWrapper(cmCT);
            // The wrapper writes to the same log sink as the handler.
            wrapper.Log = Config.Log;
            return wrapper;
        }
    }
}
