/*
 * Renders the edit form for one interface record held in interfaceinfo. It mixes fixed markup
 * slices from a shared UTF-8 string resource with field values, radio-button states and sections
 * that depend on permissions. The constructor loads the resource and the dependency list once into
 * static fields. FrameworkInitialize then points the page at that resource and installs
 * __Render__control1 as the render delegate, so rendering relies on the constructor having filled
 * the caches. Rendering reads inherited members such as interfaceinfo, checkright, IsSms, IsMms,
 * IsVms, templateName and showhtml. A client script block near the end shows or hides voice-only
 * rows through showApp.
 */
namespace ASP {
    
    
    /// <summary>
    ///interfaceedit_aspx 的类定义。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class interfaceedit_aspx : global::interfaceedit, global::System.Web.IHttpHandler {

        /// <summary>
        /// Set once the first instance has filled the two static caches; later constructors skip
        /// the loading block entirely.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// String resource shared by all instances; every WriteUTF8ResourceString call in the
        /// render method reads a slice of it by offset and length.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency list on the page file and its code file, registered on each instance
        /// in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public interfaceedit_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/interfaceedit.aspx";
            // This block runs until the first instance completes it; the flag is set last, after
            // both caches are filled.
            if ((ASP.interfaceedit_aspx.@__initialized == false)) {
                ASP.interfaceedit_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/interfaceedit.aspx";
                dependencies[1] = "~/interfaceedit.aspx.cs";
                ASP.interfaceedit_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.interfaceedit_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30000000 lets a request run for about 347
            // days before it times out.
            this.Server.ScriptTimeout = 30000000;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.interfaceedit_aspx @__ctrl) {
            // Culture is initialised before the render delegate is attached and before any output
            // is written.
            this.InitializeCulture();
            // The page renders no child controls; its whole output comes from __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the page top to bottom. The resource slices are contiguous: each offset is the
        /// previous offset plus its length, e.g. 0+2422 gives 2422 and 2422+1045 gives 3467.
        /// Inserting or removing a slice therefore means shifting every later offset.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 0, 2422, false);
            	 
            __w.Write(ClientPath);
            
            
            this.WriteUTF8ResourceString(@__w, 2422, 1045, false);
            	 __w.Write(interfaceinfo.interfaceID); 
            // Closes the value attribute opened at the end of the previous slice, then opens the
            // hidden template field whose value follows.
            __w.Write("\" name=\"interfaceid\">\r\n                    <input id=\"template\" type=\"hidden\" value=\"");
             // Free-text fields are HtmlEncoded so that quotes or angle brackets in stored values
             // cannot end the surrounding attribute or element early; numeric fields are written
             // directly.
             __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.template)); 
            this.WriteUTF8ResourceString(@__w, 3467, 416, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.interfaceName)); 
            this.WriteUTF8ResourceString(@__w, 3883, 287, false);
                    			
            // Both branches emit a hidden manageuserid field carrying the stored value, so the
            // form posts it whether or not checkright(6101) passes.
            if (checkright(6101)) {
                
            __w.Write("\r\n                    \r\n                     <input type=\"hidden\" name=\"manageuserid\" value=\"");
             __w.Write(interfaceinfo.manageuserid); 
            __w.Write("\" />\r\n                    ");
 }
            else {
                
            __w.Write("\r\n                    <input type=\"hidden\" name=\"manageuserid\" value=\"");
             __w.Write(interfaceinfo.manageuserid); 
            __w.Write("\" />\r\n                    ");

                }
                
            
            this.WriteUTF8ResourceString(@__w, 4170, 311, false);
            	 __w.Write(interfaceinfo.point); 
            this.WriteUTF8ResourceString(@__w, 4481, 582, false);
            	 __w.Write(interfaceinfo.remainpoint); 
            this.WriteUTF8ResourceString(@__w, 5063, 518, false);
            // Each message-kind radio is written only when its flag equals "E", and the checked
            // one matches interfaceinfo.ismms (0, 1 or 2). If ismms names a kind whose radio is
            // not written, e.g. ismms 2 with IsVms not "E", no option is checked.
            if ((IsSms == "E")) {
                    			
            __w.Write("\r\n                            <input type=\"radio\" name=\"ismms\" value=\"0\" onclick=\"showApp(0)\" ");
            if ((interfaceinfo.ismms == 0)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">短信\r\n                            ");
 }
            if ((IsMms == "E")) {
            __w.Write("\r\n                            <input type=\"radio\" name=\"ismms\" value=\"1\" onclick=\"showApp(1)\" ");
            if ((interfaceinfo.ismms == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">彩信\r\n                            ");
 }
            if ((IsVms == "E")) {
            __w.Write("\r\n                            <input type=\"radio\" name=\"ismms\" value=\"2\" onclick=\"showApp(2)\" ");
            if ((interfaceinfo.ismms == 2)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">语音\r\n                            ");
 }
            __w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    ");
 
            // When IsVms is "E", four encoded approval text values and the Transparentflag radio
            // pair are added; otherwise these fields are absent from the form.
            if ((IsVms == "E")) {
            this.WriteUTF8ResourceString(@__w, 5581, 407, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.ApproveUrl)); 
            this.WriteUTF8ResourceString(@__w, 5988, 495, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.ApproveRespone)); 
            this.WriteUTF8ResourceString(@__w, 6483, 507, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.ApproveResponeUrl)); 
            this.WriteUTF8ResourceString(@__w, 6990, 521, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.ApproveResponeUrlRespone)); 
            this.WriteUTF8ResourceString(@__w, 7511, 455, false);
            // The preceding slice opens the 0 radio. Each option is checked only on an exact
            // match, so a value outside 0 and 1 leaves both unchecked.
            if ((interfaceinfo.Transparentflag == 0)) {
                	 
            __w.Write(" checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />否\r\n                            <input type=\"radio\" name=\"Transparentflag\" value=\"1\"");
            if ((interfaceinfo.Transparentflag == 1)) {
                	 
            __w.Write(" checked=\"checked\"\r\n                                ");
 } 
            __w.Write("/>是\r\n                        </td>\r\n                     </tr>\r\n                            ");
 }
            this.WriteUTF8ResourceString(@__w, 7966, 297, false);
                    			
            // interfacetype selects one of the radios with values 1 to 4, and the preceding slice
            // opens the radio for 1. For interfacetype 3, only the third option is checked.
            if ((interfaceinfo.interfacetype == 1)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">全网\r\n                            <input type=\"radio\" name=\"interfacetype\" value=\"2\" ");
            if ((interfaceinfo.interfacetype == 2)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">移动\r\n                            <input type=\"radio\" name=\"interfacetype\" value=\"3\" ");
            if ((interfaceinfo.interfacetype == 3)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">联通\r\n                            <input type=\"radio\" name=\"interfacetype\" value=\"4\" ");
            if ((interfaceinfo.interfacetype == 4)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            // The value-5 option is written after an opening HTML comment marker, and its checked
            // attribute is written without trailing whitespace.
            __w.Write(">电信CDMA\r\n                            <!--<input type=\"radio\" name=\"interfacetype\" value=\"5\" ");
            if ((interfaceinfo.interfacetype == 5)) {
                	 __w.Write("checked=\"checked\""); 
 } 
            this.WriteUTF8ResourceString(@__w, 8263, 359, false);
                    			
            // Follows the same pattern: payinfo 0 or 1 checks the matching option, and any other
            // value checks none.
            if ((interfaceinfo.payinfo == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">预付费\r\n                            <input type=\"radio\" name=\"payinfo\" value=\"1\" ");
            if ((interfaceinfo.payinfo == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 8622, 375, false);
             __w.Write(interfaceinfo.price); 
            this.WriteUTF8ResourceString(@__w, 8997, 640, false);
            	 __w.Write(interfaceinfo.priority); 
            this.WriteUTF8ResourceString(@__w, 9637, 599, false);
            	 __w.Write(interfaceinfo.Losm); 
            this.WriteUTF8ResourceString(@__w, 10236, 530, false);
            // islong and iscall are single inputs that get a checked attribute only when the field
            // equals 1; any other value leaves them unchecked.
            if ((interfaceinfo.islong == 1)) {
                	 
            __w.Write(" checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 10766, 365, false);
            if ((interfaceinfo.iscall == 1)) {
                
            __w.Write("\r\n                                checked=\"checked\" ");
 } 
            this.WriteUTF8ResourceString(@__w, 11131, 381, false);
            	 __w.Write(interfaceinfo.maximum); 
            this.WriteUTF8ResourceString(@__w, 11512, 655, false);
            	 __w.Write(interfaceinfo.Threshold); 
            this.WriteUTF8ResourceString(@__w, 12167, 617, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.AccessCode)); 
            this.WriteUTF8ResourceString(@__w, 12784, 430, false);
            		
            // ExtNoFlag, isusemobileno, isauditinf, minsendsorts and minsenddedcut below all use a
            // 0/1 radio pair checked by exact match.
            if ((interfaceinfo.ExtNoFlag == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(">不启用\r\n                            <input type=\"radio\" name=\"ExtNoFlag\" value=\"1\" ");
            if ((interfaceinfo.ExtNoFlag == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 13214, 446, false);
            	 __w.Write(interfaceinfo.DailyThreshold); 
            this.WriteUTF8ResourceString(@__w, 13660, 677, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.remark)); 
            this.WriteUTF8ResourceString(@__w, 14337, 429, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(templateName)); 
            this.WriteUTF8ResourceString(@__w, 14766, 379, false);
            	 __w.Write(showhtml); 
            this.WriteUTF8ResourceString(@__w, 15145, 568, true);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(templateRemark)); 
            this.WriteUTF8ResourceString(@__w, 15713, 416, false);
                    			
            if ((interfaceinfo.isusemobileno == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"isusemobileno\" value=\"1\" ");
            if ((interfaceinfo.isusemobileno == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 16129, 622, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.mobileareas)); 
            this.WriteUTF8ResourceString(@__w, 16751, 571, false);
                    			
            if ((interfaceinfo.isauditinf == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"isauditinf\" value=\"1\" ");
            if ((interfaceinfo.isauditinf == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 17322, 728, false);
            	 __w.Write(interfaceinfo.minsendnum); 
            this.WriteUTF8ResourceString(@__w, 18050, 696, false);
                    			
            if ((interfaceinfo.minsendsorts == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsendsorts\" value=\"1\" ");
            if ((interfaceinfo.minsendsorts == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 18746, 626, false);
                    			
            if ((interfaceinfo.minsenddedcut == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />不启用\r\n                            <input type=\"radio\" name=\"minsenddedcut\" value=\"1\" ");
            if ((interfaceinfo.minsenddedcut == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 19372, 592, false);
                    			
            // sendForceSignMove has four options, values 0 to 3, each checked on an exact match.
            if ((interfaceinfo.sendForceSignMove == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />默认\r\n                            <input type=\"radio\" name=\"sendForceSignMove\" value=\"1\" ");
            if ((interfaceinfo.sendForceSignMove == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />去掉所有签名\r\n                            <input type=\"radio\" name=\"sendForceSignMove\" value=\"2\" ");
            if ((interfaceinfo.sendForceSignMove == 2)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />去掉前置签名\r\n                            <input type=\"radio\" name=\"sendForceSignMove\" value=\"3\" ");
            if ((interfaceinfo.sendForceSignMove == 3)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 19964, 632, false);
                    			
            if ((interfaceinfo.sendForceSignAuto == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />不自动调节\r\n                            <input type=\"radio\" name=\"sendForceSignAuto\" value=\"1\" ");
            if ((interfaceinfo.sendForceSignAuto == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 20596, 585, false);
                    			
            // Options are written in the order 0, 2, 1, so their order on the page differs from
            // numeric order. Matching is still by value, e.g. sendForceSignLocs 1 checks the last
            // radio.
            if ((interfaceinfo.sendForceSignLocs == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />任意位置签名\r\n                            <input type=\"radio\" name=\"sendForceSignLocs\" value=\"2\" ");
            if ((interfaceinfo.sendForceSignLocs == 2)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />后置签名\r\n                            <input type=\"radio\" name=\"sendForceSignLocs\" value=\"1\" ");
            if ((interfaceinfo.sendForceSignLocs == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />前置签名\r\n                            <br />\r\n                            <span class=\"tip\">这里设置了去掉签名，自动调节后，用户和全局配置的签名自动失效</span>\r\n                        </td>\r\n                    </tr>\r\n                    \r\n                    ");
            // Without checkright(6112), the visible rows are replaced by hidden inputs holding an
            // empty setfocussignnos and a setfocussignnolocs of 1. The posted form therefore still
            // carries both names, but with these fixed values rather than the stored ones.
            if (checkright(6112)) {
            this.WriteUTF8ResourceString(@__w, 21181, 429, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.setfocussignnos)); 
            this.WriteUTF8ResourceString(@__w, 21610, 570, false);
                    			
            if ((interfaceinfo.setfocussignnolocs == 1)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />停用\r\n                            <input type=\"radio\" name=\"setfocussignnolocs\" value=\"2\" ");
            if ((interfaceinfo.setfocussignnolocs == 2)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write(" />启用\r\n                            <br />\r\n                            <span class=\"tip\">启用扩展后这里就单独使用配置的扩展，</span>\r\n                        </td>\r\n                    </tr>\r\n\t\t\t        ");
 } 
            else {
                
            __w.Write("\r\n                      <input type=\"hidden\" name=\"setfocussignnos\" value=\"\" />\r\n                      <input type=\"hidden\" name=\"setfocussignnolocs\" value=\"1\" />\r\n                    ");

                }
                
            
            // The same gating applies to setfocussigninfos under checkright(6102). The encoded
            // value goes inside a textarea that the following literal closes.
            if (checkright(6102)) {
            this.WriteUTF8ResourceString(@__w, 22180, 427, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.setfocussigninfos)); 
            __w.Write("</textarea>\r\n                            <span class=\"tip\">每行或者逗号分割一个报备签名，用于分流通道的时候使用比如【签名1】,【签名2】,【签名3】</span>\r\n                        </td>\r\n                    </tr>\r\n\t\t\t        ");
 } 
            else {
                
            __w.Write("\r\n                      <input type=\"hidden\" name=\"setfocussigninfos\" value=\"\" />\r\n                    ");

                }
                
            
            // Under checkright(610101), the blacklist toggle and textarea are shown; otherwise
            // hidden fields post isuseblackseq 0 and an empty blackseqnos.
            if (checkright(610101)) {
            this.WriteUTF8ResourceString(@__w, 22607, 366, false);
                    			
            if ((interfaceinfo.isuseblackseq == 0)) {
                
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            __w.Write("  />不启用\r\n                            <input type=\"radio\" name=\"isuseblackseq\" value=\"1\" ");
            if ((interfaceinfo.isuseblackseq == 1)) {
                	 
            __w.Write("checked=\"checked\"\r\n                                ");
 } 
            this.WriteUTF8ResourceString(@__w, 22973, 613, false);
            	 __w.Write(System.Web.HttpUtility.HtmlEncode(interfaceinfo.blackseqnos)); 
            __w.Write("</textarea>\r\n                            <span class=\"tip\">号段只能是7位(如：1390100)，否则将会被过滤，每行一个号段或用英文逗号分隔</span>\r\n                        </td>\r\n                    </tr>\r\n                    \r\n\t\t\t        ");
 } 
            else {
                
            __w.Write("\r\n                      <input type=\"hidden\" name=\"isuseblackseq\" value=\"0\" />\r\n                      <input type=\"hidden\" name=\"blackseqnos\" value=\"\" />\r\n                    ");

                }
                
            this.WriteUTF8ResourceString(@__w, 23586, 1069, false);
            // When IsVms is "E", the showApp function gains a branch that shows .showApp elements
            // for flag 2 and hides them for any other flag.
            if ((IsVms == "E")) {
            __w.Write("\r\n            if (flag == 2) {\r\n                $(\".showApp\").show();\r\n            }\r\n            else {\r\n                $(\".showApp\").hide();\r\n            }\r\n            ");
}
            __w.Write("\r\n        }\r\n        ");
// Writes a showApp call with the stored ismms, e.g. showApp(2), so voice-only rows start visible
// or hidden to match the record; the call is omitted when IsVms is not "E".
if ((IsVms == "E")) {
            __w.Write("\r\n        showApp(");
             __w.Write(interfaceinfo.ismms); 
            __w.Write(");\r\n        ");
}
            // The final slice closes the page; 24655 equals 23586+1069, which keeps the offsets
            // contiguous.
            this.WriteUTF8ResourceString(@__w, 24655, 1805, false);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Every WriteUTF8ResourceString call reads the resource pointer set here, which comes
            // from the static cache filled by the constructor.
            this.SetStringResourcePointer(ASP.interfaceedit_aspx.@__stringResource, 0);
            // Attaches the render delegate to this same page instance.
            this.@__BuildControlTree(this);
            // Registers the cached dependency list on this instance.
            this.AddWrappedFileDependencies(ASP.interfaceedit_aspx.@__fileDependencies);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, identical for every instance of this page type.
            return 1822347969;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands request handling to the base page lifecycle unchanged.
            base.ProcessRequest(context);
        }
    }
}
