namespace Hikari_Denwa_CTI.Properties {
    
    
    // このクラスでは設定クラスでの特定のイベントを処理することができます:
    //  SettingsSaving イベントは、設定値が保存される前に発生します。
    internal sealed partial class Settings {
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        // Mono の設定プロバイダーは、変更していない設定 (既定値のまま) を空の値で user.config に書くので、
        // 保存の前にすべてのユーザー設定を代入し直して、今の値が書かれるようにする。
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsProperty p in this.Properties) {
                if (p.Attributes[typeof(global::System.Configuration.UserScopedSettingAttribute)] != null) {
                    this[p.Name] = this[p.Name];
                }
            }
        }
    }
}
