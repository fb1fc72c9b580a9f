/*
 * Stand-in for CLEditor (the jQuery WYSIWYG editor the console's pages load as cleditor/jquery.cleditor.min.js.aspx),
 * which no registry here serves. It holds only what the pages call: $(textarea).cleditor(options) makes an editable
 * frame over the textarea (a toolbar of the plain formatting commands its "controls" name) and .cleditor() returns
 * the editors; an editor has $frame, focus([handler]), blurred(handler), updateFrame(), updateTextArea() and
 * execCommand(command, value). The textarea follows the frame as it is edited.
 */
(function ($) {
    var commands = {
        bold: 'bold', italic: 'italic', underline: 'underline', strikethrough: 'strikethrough', subscript: 'subscript',
        superscript: 'superscript', removeformat: 'removeformat', bullets: 'insertunorderedlist',
        numbering: 'insertorderedlist', outdent: 'outdent', indent: 'indent', alignleft: 'justifyleft',
        center: 'justifycenter', alignright: 'justifyright', justify: 'justifyfull', undo: 'undo', redo: 'redo',
        rule: 'inserthorizontalrule', unlink: 'unlink'
    };

    function Editor(area, options) {
        var editor = this, $area = $(area);
        var $main = $('<div class="cleditorMain"></div>').insertBefore($area).append($area);
        var $toolbar = $('<div class="cleditorToolbar"></div>').prependTo($main);
        $.each((options.controls || '').split(' '), function (i, name) {
            if (name === 'source')
                $('<button type="button">source</button>').appendTo($toolbar).click(function () {
                    editor.updateTextArea();
                    $area.toggle();
                    editor.$frame.toggle();
                    editor.updateFrame();
                });
            else if (commands[name])
                $('<button type="button"></button>').text(name).appendTo($toolbar).click(function () { editor.execCommand(commands[name]); });
        });
        editor.$area = $area.hide();
        editor.$frame = $('<iframe frameborder="0"></iframe>').css({ width: options.width || $area.width(), height: options.height || $area.height() }).appendTo($main);
        editor.doc = editor.$frame[0].contentWindow.document;
        editor.doc.open();
        editor.doc.write((options.docType || '') + '<html><head>' + (options.docCSSFile ? '<link rel="stylesheet" href="' + options.docCSSFile + '">' : '') +
            '</head><body style="' + (options.bodyStyle || '') + '"></body></html>');
        editor.doc.close();
        editor.doc.designMode = 'on';
        editor.updateFrame();
        $(editor.doc).on('input keyup blur', function () { editor.updateTextArea(); });
    }

    Editor.prototype = {
        focus: function (handler) {
            if (handler) $(this.$frame[0].contentWindow).on('focus', handler);
            else this.$frame[0].contentWindow.focus();
            return this;
        },
        blurred: function (handler) {
            $(this.$frame[0].contentWindow).on('blur', handler);
            return this;
        },
        updateFrame: function () {
            this.doc.body.innerHTML = this.$area.val();
            return this;
        },
        updateTextArea: function () {
            this.$area.val(this.doc.body.innerHTML);
            $(this).triggerHandler('change');
            return this;
        },
        execCommand: function (command, value) {
            this.$frame[0].contentWindow.focus();
            this.doc.execCommand(command === 'inserthtml' ? 'insertHTML' : command, false, value);
            this.updateTextArea();
            return this;
        }
    };

    $.fn.cleditor = function (options) {
        var editors = [];
        this.each(function () {
            if (!this.editor)
                this.editor = new Editor(this, $.extend({ controls: 'bold italic underline | bullets numbering | undo redo | source' }, options));
            editors.push(this.editor);
        });
        return $(editors);
    };
})(jQuery);
