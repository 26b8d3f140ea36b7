/*
 * Strongly typed settings over ApplicationSettingsBase. Default is one synchronized instance
 * shared by the whole plug-in, and each property reads the indexer under its own name. The boolean
 * settings are user-scoped: they start False and can be changed. The service addresses and port
 * are application-scoped and read-only, coming from the defaults here unless configuration
 * supplies others.
 */
namespace Drarotro.Wordpress.Extensibility.Properties
{
    using System.Configuration;

    /// <summary>
    /// Definições do plug-in: as escolhas das caixas de verificação são do utilizador e ficam gravadas.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be used from several threads; the
        /// instance is created once, with the type.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// A value assigned here changes only the copy in memory; it is kept for the next session
        /// only after Save is called on Default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkArtigos { get => (bool)this[nameof(SetChkArtigos)]; set => this[nameof(SetChkArtigos)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkArtigosDescricao { get => (bool)this[nameof(SetChkArtigosDescricao)]; set => this[nameof(SetChkArtigosDescricao)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkArtigosPrecos { get => (bool)this[nameof(SetChkArtigosPrecos)]; set => this[nameof(SetChkArtigosPrecos)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkFamilias { get => (bool)this[nameof(SetChkFamilias)]; set => this[nameof(SetChkFamilias)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkMarcas { get => (bool)this[nameof(SetChkMarcas)]; set => this[nameof(SetChkMarcas)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkClientes { get => (bool)this[nameof(SetChkClientes)]; set => this[nameof(SetChkClientes)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkEncomendas { get => (bool)this[nameof(SetChkEncomendas)]; set => this[nameof(SetChkEncomendas)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkEncomendasFechadas { get => (bool)this[nameof(SetChkEncomendasFechadas)]; set => this[nameof(SetChkEncomendasFechadas)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SetChkArtigosRascunho { get => (bool)this[nameof(SetChkArtigosRascunho)]; set => this[nameof(SetChkArtigosRascunho)] = value; }

        // Endereços dos serviços externos: os valores por omissão são os do código; o App.config do
        // programa (applicationSettings) aponta-os para outro servidor.
        [ApplicationScopedSetting, DefaultSettingValue("smtp.gmail.com")]
        public string ServidorSMTP => (string)this[nameof(ServidorSMTP)];

        /// <summary>
        /// The default "587" is text that the settings system converts to int, so the cast here
        /// only unboxes it.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("587")]
        public int PortaSMTP => (int)this[nameof(PortaSMTP)];

        [ApplicationScopedSetting, DefaultSettingValue("https://logistica2.icp.es/WS_I2C/Servicios.svc")]
        public string EnderecoICP => (string)this[nameof(EnderecoICP)];

        /// <summary>
        /// FTPSite and FTPICP have the same default; they differ only when configuration gives them
        /// different values.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("ftp://talravia.example")]
        public string FTPSite => (string)this[nameof(FTPSite)];

        [ApplicationScopedSetting, DefaultSettingValue("ftp://talravia.example")]
        public string FTPICP => (string)this[nameof(FTPICP)];
    }
}
