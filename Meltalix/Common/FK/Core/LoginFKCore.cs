/*
 * Shows the login dialog that fits the global ContextApp.PROGRAM_TYP and returns the program
 * instance that dialog produced. Each dialog method builds one dialog per program type, replaces
 * its HelpUrl only when one is given, shows it modally and reads Program only after
 * DialogResult.OK. Both Login overloads and LoginUserPass hand back a program that has been
 * through Init(context), while LoginFkWithModules, LoginFirm and SimpleLogin do not call Init.
 * LoginUserPass, SimpleLogin and the five-argument Login use the supplied credentials without
 * showing a dialog.
 */
using Common.Enova.Dialogs;
using Common.Enums;
using Common.Functions;
using Common.Optima.Dialogs.UI;
using Common.UI.Dialogs;
using Fk.Insert.Dialogs;
using Fk.InsertNexo.Dialogs;
using Fk.Optima;
using Fk.InsertNexoV2.Dialogs;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Lang;
using System;
using Meltalix.Data.Items;

namespace Common.FK.Core;

public static class LoginFkCore
{
    /// <summary>
    /// Wyświetla formę do logowania się w ramach programu FK
    /// </summary>
    /// <param name="context"></param>
    /// <param name="user_pass">Flaga określająca czy użwytkoenik mąpodać login i hasło dostępu (Optima)</param>
    /// <returns></returns>
    public static IProgramFKClass Login(ContextApp context, bool user_pass, string help_url = "", bool showBg = true, bool mt940 = false)
    {
        // program stays null when the dialog is cancelled. fk_form stays null on the non-Optima
        // branch with user_pass set, and that branch skips the dialog entirely.
        IProgramFKClass program = null;
        ILoginFkDialog fk_form = null;

        // With user_pass set, only Optima shows a dialog, receiving the flag in its constructor.
        // Every other type gets a fresh instance with no dialog and no login, and that instance
        // still receives Init below.
        if (user_pass)
        {
            if (ContextApp.PROGRAM_TYP == ProgramFKTyp.Optima)
                fk_form = new LoginOptimaDialog(user_pass)
                {
                    Context = context,
                    ShowBackground = showBg,
                    IsMt940 = mt940
                };
            else program = FkInit.InitInstanceFkClass(ContextApp.PROGRAM_TYP);
        }
        else
        {
            // Only the Optima dialog receives ShowBackground. Insert and Enova receive IsMt940 as
            // well, while the two Nexo dialogs get just the context, so showBg and mt940 have no
            // effect for them.
            switch (ContextApp.PROGRAM_TYP)
            {
                case ProgramFKTyp.Optima:
                    fk_form = new LoginOptimaDialog(user_pass)
                    {
                        Context = context,
                        ShowBackground = showBg,
                        IsMt940 = mt940
                    };
                    break;
                case ProgramFKTyp.Insert:
                    fk_form = new LoginInsertBaseDialog()
                    {
                        Context = context,
                        IsMt940 = mt940
                    };
                    break;
                case ProgramFKTyp.Enova:
                    fk_form = new LoginEnovaBaseDialog()
                    {
                        Context = context,
                        IsMt940 = mt940
                    };
                    break;
                case ProgramFKTyp.InsertNexo:
                    fk_form = new Fk.InsertNexo.Dialogs.LoginNexoDialog()
                    {
                        Context = context
                    };
                    break;
                case ProgramFKTyp.InsertNexo2:
                    fk_form = new Fk.InsertNexoV2.Dialogs.LoginNexoDialogBase()
                    {
                        Context = context,
                    };
                    break;
                default:
                    throw new Exception(MainLang.ProgramUnsupport);
            }
        }

        if (fk_form != null)
        {
            // An empty help_url leaves the dialog's existing HelpUrl unchanged.
            if (!string.IsNullOrEmpty(help_url)) fk_form.HelpUrl = help_url;

            // The cast requires every dialog chosen above to derive from BaseOkCancelDialog. Any
            // result other than OK leaves program null.
            if (((BaseOkCancelDialog)fk_form).ShowDialog() == System.Windows.Forms.DialogResult.OK)
                program = fk_form.Program;
        }

        // Init runs on both the dialog path and the bare-instance path, and is skipped while
        // program is null.
        program?.Init(context);

        return program;
    }

    /// <summary>
    /// Pokazuje formularz logowania w ramach systemu FK wraz z możliwością wyboru modułów
    /// </summary>
    /// <param name="loginParams">Obiekt z dodatkowymi parametrami wywołania</param>
    /// <returns>Wynik klasy listy modułów i instancji programu fk</returns>
    public static LoginFkDialogResult LoginFkWithModules(LoginParams loginParams)
    {
        // This variant uses module-selection dialog classes that differ from those in Login; for
        // example, the InsertNexo2 type gets LoginNexoDialog here instead of LoginNexoDialogBase.
        ILoginFkDialog form;

        switch (ContextApp.PROGRAM_TYP)
        {
            case ProgramFKTyp.Optima:
                var optimaLogin = new OptimaLoginModDlg
                {
                    Context = loginParams.Context,
                    IsEva = loginParams.IsEva
                };
                    
                // HideFilters, ShowKadryCheck and IsEva reach only the Optima dialog; the other
                // program types ignore them.
                if (loginParams.HideFilters)
                    optimaLogin.HideFilterTab();

                if (loginParams.ShowKadryCheck)
                    optimaLogin.ShowKadryPlace();
                    
                form = optimaLogin;
                break;
            case ProgramFKTyp.Insert:
                form = new LoginInsertDialog
                {
                    Context = loginParams.Context
                };

                break;
            case ProgramFKTyp.Enova:
                form = new LoginEnovaDialog
                {
                    Context = loginParams.Context
                };

                break;
            case ProgramFKTyp.InsertNexo:
                form = new Fk.InsertNexo.Dialogs.LoginNexoDialog
                {
                    Context = loginParams.Context
                };
                    
                break;
            case ProgramFKTyp.InsertNexo2:
                form = new Fk.InsertNexoV2.Dialogs.LoginNexoDialog
                {
                    Context = loginParams.Context
                };
                    
                break;
            default:
                throw new Exception(MainLang.ProgramUnsupport);
        }

        // Stays null when the dialog is not confirmed, so callers must check for null before
        // reading ProgramFK.
        LoginFkDialogResult result = null;
            
        if (!string.IsNullOrEmpty(loginParams.HelpUrl)) 
            form.HelpUrl = loginParams.HelpUrl;

        // Here the dialog is cast to BaseOkDialog rather than BaseOkCancelDialog, so every form
        // chosen above must derive from it.
        if (((BaseOkDialog)form).ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            // The module choices come from the dialog's DialogItemResult, and the dialog's Program
            // is attached to that same object. Init is not called on the program here.
            result = form.DialogItemResult;
            result.ProgramFK = form.Program;
        }

        return result;
    }

    /// <summary>
    /// Wyświetla formę do logowania się w ramach programu FK
    /// </summary>
    /// <param name="context"></param>
    /// <param name="help_url"></param>
    /// <returns></returns>
    public static IProgramFKClass LoginFirm(ContextApp context, string firma, string help_url = "")
    {
        // Same program types as Login without credentials, but the InsertNexo type uses
        // LoginNexoDialogBase and Optima uses the parameterless constructor. ShowBackground and
        // IsMt940 are never set.
        ILoginFkDialog fk_form;

        switch (ContextApp.PROGRAM_TYP)
        {
            case ProgramFKTyp.Optima:
                fk_form = new LoginOptimaDialog()
                {
                    Context = context
                };
                break;
            case ProgramFKTyp.Insert:
                fk_form = new LoginInsertBaseDialog()
                {
                    Context = context
                };
                break;
            case ProgramFKTyp.Enova:
                fk_form = new LoginEnovaBaseDialog()
                {
                    Context = context
                };
                break;
            case ProgramFKTyp.InsertNexo:
                fk_form = new Fk.InsertNexo.Dialogs.LoginNexoDialogBase()
                {
                    Context = context
                };
                break;
            case ProgramFKTyp.InsertNexo2:
                fk_form = new Fk.InsertNexoV2.Dialogs.LoginNexoDialogBase()
                {
                    Context = context
                };
                break;
            default:
                throw new Exception(MainLang.ProgramUnsupport);

        }

        // The requested firm is handed to the dialog before it is shown. The returned program does
        // not pass through Init.
        fk_form.SetDefaultFirma(firma);

        if (!string.IsNullOrEmpty(help_url)) 
            fk_form.HelpUrl = help_url;

        if (((BaseOkCancelDialog)fk_form).ShowDialog() == System.Windows.Forms.DialogResult.OK)
            return fk_form.Program;

        return null;
    }

    /// <summary>
    /// Loguj do Optimy akceptuje tylko logowanie połączone
    /// </summary>
    /// <param name="user"></param>
    /// <param name="pass"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    public static IProgramFKClass LoginUserPass(string user, string pass, ContextApp context)
    {
        IProgramFKClass fk_prog;

        // Only Optima is accepted. A failed Zaloguj throws the exception held in optima.Error
        // instead of returning null, and a successful login is followed by Init(context).
        if (ContextApp.PROGRAM_TYP == ProgramFKTyp.Optima)
        {
            OptimaClass optima = new OptimaClass();
            if (!optima.Zaloguj(user, pass))
                throw optima.Error;

            fk_prog = optima;
        }
        else
            throw new Exception(MainLang.ProgramUnsupport);

        fk_prog?.Init(context);
        return fk_prog;
    }

    /// <summary>
    /// Prosta operacja logowania. Logowanie odbywa się bez zatwierdzenia tabelek i sprawdzania integralności nośnika danych
    /// </summary>
    /// <param name="user">Login</param>
    /// <param name="pass">Hasło</param>
    /// <param name="t">Typ programu</param>
    /// <returns>Instancja klasy programu po logowaniu</returns>
    public static IProgramFKClass SimpleLogin(string user, string pass, string firma, ProgramFKTyp t)
    {
        OptimaClass prg;

        // Only Optima offers this. For any other type, the exception message includes the enum
        // value's description attribute, obtained through Tools.DescriptionAttr.
        if (t == ProgramFKTyp.Optima)
            prg = new OptimaClass();
        else
            throw new Exception($"Program {Tools.DescriptionAttr(t)} nie posiada opcja prostego logowania");

        // Init is not called, so callers receive the instance exactly as Zaloguj2 left it.
        prg?.Zaloguj2(user, pass, firma);

        return prg;
    }

    public static IProgramFKClass Login(ProgramFKTyp program_typ, ContextApp context, string user, string pass, string firm)
    {
        // Unlike the dialog paths, this overload runs Init through FkInit.InitFk before logging
        // in, and an unsupported type throws there.
        var prog = FkInit.InitFk(program_typ, context);

        if (prog != null)
        {
            // Any non-empty info text becomes the exception message; for example, info "x" is
            // thrown as new Exception("x"), and the already initialised instance is not returned.
            prog.Zaloguj("", firm, user, pass, false, null, out string info);

            if (!string.IsNullOrEmpty(info))
                throw new Exception(info);
        }

        return prog;
    }

    /// <summary>
    /// Logout ze skonfigurowanego systemu FK
    /// </summary>
    /// <param name="program">Instancja programu</param>
    public static void Logout(IProgramFKClass program)
    {
        // A null program throws NullReferenceException.
        program.Wyloguj();
    }
}

/// <summary>
/// Options for LoginFkWithModules. HelpUrl defaults to empty, so the dialog's own HelpUrl is kept.
/// ShowKadryCheck has no constructor parameter and stays false unless it is set through the
/// property.
/// </summary>
public class LoginParams
{
    public string HelpUrl { get; set; } = string.Empty;
    public ContextApp Context { get; set; }
    public bool IsEva { get; set; }
    public bool HideFilters { get; set; }
    public bool ShowKadryCheck { get; set; }

    public LoginParams(ContextApp context, bool isEva)
    {
        Context = context;
        IsEva = isEva;
    }

    public LoginParams(ContextApp context, bool isEva, bool hideFilters)
    {
        Context = context;
        IsEva = isEva;
        HideFilters = hideFilters;
    }
}
